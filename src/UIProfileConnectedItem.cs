/*
 * Profile entry for Google Play achievements or leaderboard, run as a four-state machine driven by
 * GooglePlayManager. On enable, it derives a starting state from the connection state, refreshes
 * the display and subscribes to the connect, connecting and data-loaded events; OnDisable removes
 * the same handlers. Most state changes go through OnEnterState, which sets the label and swaps
 * between the activate button and the feature button. A click starts a login when disconnected, or
 * opens the achievements or leaderboard screen when showing.
 */
using UnityEngine;

public class UIProfileConnectedItem : MonoBehaviour
{
	public ConnectedProfileItem type;
	
	public UILabel label;
	
	public GameObject gpgsActivateButton;
	public GameObject    gpgsFeatureButton;
	
	void OnEnable()
	{
		
		switch(GooglePlayManager.Instance.ConnectionState)
		{
		case GooglePlayManager.EConnectionState.Disconnected:
			state = ItemState.Disconnected;		
			break;
		case GooglePlayManager.EConnectionState.Connecting:
			state = ItemState.Connecting;
			break;
		case GooglePlayManager.EConnectionState.Connected:
			// Achievements that are already loaded show at once. The leaderboard always requests
			// the rank and waits for its callback.
			if (type == ConnectedProfileItem.Achievements) {
				state = GooglePlayManager.Instance.AchivementsAreLoaded ? ItemState.Showing : ItemState.Retreiving;
			} else {
				state = ItemState.Retreiving;
				GooglePlayManager.Instance.GetLeaderboardRank();
			}
			break;
		default: 
			break;
		}
		
		// If the connection state matches no case, state keeps its previous value, which is
		// Disconnected on the first enable.
		OnEnterState();
	
		
		GooglePlayManager.Instance.OnConnect += OnConnect;
		GooglePlayManager.Instance.OnTryingToConnect += OnTryingToConnect;
		
		switch(type)
		{
		case ConnectedProfileItem.Achievements:
			// Only the callback that matches the type is subscribed, and OnDisable removes that
			// same one, so subscriptions stay balanced across enable and disable.
			GooglePlayManager.Instance.OnLoadAchievementsCallback += OnLoadedData;
			break;
		case ConnectedProfileItem.Leaderboard:
			GooglePlayManager.Instance.OnLoadLeaderboardCallback += OnLoadedData;
			break;
		default: break;
			
		}
		
	}
	
	void OnDisable()
	{
		switch(type)
		{
		case ConnectedProfileItem.Achievements:
			GooglePlayManager.Instance.OnLoadAchievementsCallback -= OnLoadedData;
			break;
		case ConnectedProfileItem.Leaderboard:
			GooglePlayManager.Instance.OnLoadLeaderboardCallback -= OnLoadedData;
			break;
		default: break;
		}
		
		GooglePlayManager.Instance.OnTryingToConnect -= OnTryingToConnect;
		GooglePlayManager.Instance.OnConnect -= OnConnect;
	
		
	}
	
	void SetEnabledButton()
	{
		// The activate button shows only while disconnected or connecting; Retreiving and Showing
		// show the feature button.
		bool IsDeactive = state == ItemState.Disconnected
			|| state == ItemState.Connecting;
		
		gpgsActivateButton.SetActive(IsDeactive);
		gpgsFeatureButton.SetActive(!IsDeactive);
	}
	
	void OnEnterState ()
	{
		switch(state)
		{
		case ItemState.Disconnected:
			label.text = I2.Loc.LocalizationManager.GetTermTranslation("Profile/Connect");
			break;
		case ItemState.Connecting:
			label.text = I2.Loc.LocalizationManager.GetTermTranslation("Profile/Connecting");
			break;
		case ItemState.Retreiving:
			label.text = I2.Loc.LocalizationManager.GetTermTranslation("Profile/Retrieving");
			break;
		case ItemState.Showing:
			GetLabelResult();
			break;
		default: break;
		}
		SetEnabledButton();
	}
	
	public void ButtonClick()
	{
		switch(state)
		{
		case ItemState.Disconnected:
			GooglePlayManager.Instance.TryLogin(true);
			// The state moves to Connecting right away, so a later OnTryingToConnect finds it no
			// longer Disconnected and does nothing.
			state = ItemState.Connecting;
			OnEnterState ();
			break;
		case ItemState.Connecting:
			break;
		case ItemState.Retreiving:
			break;
		case ItemState.Showing:
			if (type == ConnectedProfileItem.Achievements) 
				GooglePlayManager.Instance.ShowAchievements();
			else
				GooglePlayManager.Instance.ShowLeaderBoard();
			break;
		default: break;
		}
	}
	
	void OnConnect (bool success)
	{
		// A successful connect leads to Retreiving, not Showing; only OnLoadedData sets Showing.
		if (success)
			state = ItemState.Retreiving;
		else
			state = ItemState.Disconnected;
		
		OnEnterState();
	}

	void OnTryingToConnect()
	{
		if (state == ItemState.Disconnected)
		{
			state =  ItemState.Connecting;
			OnEnterState();
		}
	}

	void OnLoadedData (bool success)
	{
		if (success)
		{
			state =  ItemState.Showing;
			OnEnterState();
		}
		else
		{
			// On failure the state is still Showing, so a click opens the platform screen, but
			// OnEnterState is skipped: the label reads the "Go" term and the buttons keep their
			// previous setting.
			state =  ItemState.Showing;
			label.text = I2.Loc.LocalizationManager.GetTermTranslation("Profile/Go");	
		
		}
	}

	void GetLabelResult ()
	{
		switch(type)
		{
		case ConnectedProfileItem.Achievements:
			label.text = GooglePlayManager.Instance.GetAchivementProfileMsg();
			break;
		case ConnectedProfileItem.Leaderboard:
			label.text = GooglePlayManager.Instance.GetleaderboardProfileMsg();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Defaults to Disconnected, the first enum member.
	/// </summary>
	private ItemState  state;

	private enum ItemState
	{
		Disconnected,
		Connecting,			
		Retreiving,	
		Showing
	};
}
