/*
 * Keeps active only the list items near the visible part of a scroll view. It turns the scroll
 * view's offset from its start position into a top item index, then activates the items within a
 * window around it and deactivates the rest. Null or disabled items are skipped and not counted.
 * EnableAll reactivates every non-disabled item.
 */
using UnityEngine;

public class UIScrollViewOptimizer : MonoBehaviour {
	
	IFillerBase filler = null;
	UIGrid grid = null;
	UIScrollView scrollView = null;
	
	float svOrigPosY = 0f;
	
	float maxSimultaneousItems = 0f;
	float windowThreshold = 0;
	
	[SerializeField]
	float windowFactor = 1.5f;
	
	// Use this for initialization
	void Start () {
		filler = GetComponent<IFillerBase>();
		if (!filler) {
			Debug.LogError("could not find Filler for " + name);
		}
		
		grid = GetComponentsInChildren<UIGrid>(true)[0];

		if (!grid) {
			print ("could not find grid for " + name);
		}
		
		scrollView = GetComponentInParent<UIScrollView>();
		svOrigPosY = scrollView.transform.localPosition.y;
		
		// E.g. with numCols 2, origSizeY 600 and cellHeight 100, 12 items fit; windowFactor 1.5
		// then gives a threshold of 18.
		maxSimultaneousItems = ((float)filler.numCols * filler.origSizeY / grid.cellHeight) ;
		windowThreshold = (int)(maxSimultaneousItems * windowFactor);
	}
	
	// Update is called once per frame
	void Update () {

        float posY = Mathf.Abs(scrollView.transform.localPosition.y - svOrigPosY);
		
		// E.g. posY 250 with cellHeight 100 and 2 columns gives topItemId 5; with a threshold of
		// 18, counted items 0 to 23 stay active.
		int topItemId = (int)( (float)filler.numCols * posY / grid.cellHeight  );
		
		int numItems = filler.items.Length;
		
		float lowerThreshold = topItemId - windowThreshold;
		float upperThreshold = topItemId + windowThreshold;
		
		int thisItem = 0;
		for(int i = 0; i < numItems; i++)
		{
			if(!filler.items[i] || filler.items[i].disabled)
				continue;
		
			if(thisItem >= lowerThreshold && thisItem <= upperThreshold)
			{
				filler.items[i].gameObject.SetActive(true);
			}
			else
			{
				if(filler.items[i])
					filler.items[i].gameObject.SetActive(false);
			}
			
			thisItem++;
		}
	}
	
	public void EnableAll()
	{
		if(filler)
		{
			int numItems = filler.items.Length;
			for(int i = 0; i < numItems; i++)
			{
				if(filler.items[i] && !filler.items[i].disabled)
					filler.items[i].gameObject.SetActive(true);
			}
		}
	}
}
