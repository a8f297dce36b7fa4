// Stand-in for the game's own server: it keeps the offerwall gold credited to this device until it is handed to the game.
using UnityEngine;

public class ServerConnectivity : MonoBehaviour
{
    private static ServerConnectivity current;
    private static int pendingGold;

    public static ServerConnectivity instance
    {
        get
        {
            if (current == null)
                current = FindObjectOfType<ServerConnectivity>();
            if (current == null)
                current = new GameObject("ServerConnectivity").AddComponent<ServerConnectivity>();
            return current;
        }
    }

    public static int PendingGold { get { return pendingGold; } }

    void Awake()
    {
        current = this;
    }

    // The host's `offer N` or a test: the offerwall credits gold to this device, then the player
    // closes the offerwall, which makes the game ask for its reward.
    public void Credit(int gold)
    {
        pendingGold += gold;
        Debug.Log("Server: offerwall credited " + gold + " gold");
        Engine.Later(SupersonicEvents.RaiseOfferwallClosed);
    }

    public void GetOfferWallReward()
    {
        if (pendingGold <= 0)
            return;
        int gold = pendingGold;
        pendingGold = 0;
        Engine.Later(() => SupersonicMgr.Instance.OfferwallAdCreditedEvent(gold));
    }
}
