/*
 * Looks up a MoreGamesManager once at Start and shows it on each click; if none is found, clicks
 * do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using VascoGames.MoreGames;

public class MoreButtonClick : EventTrigger {

	MoreGamesManager moreManager;
	// Use this for initialization
	void Start () 
	{
		if(GameObject.Find("MoreGamesManager") != null )
		{
			moreManager = GameObject.Find("MoreGamesManager").GetComponent<MoreGamesManager>();
		}
	}

	public override void OnPointerClick (PointerEventData data) {
		if(moreManager != null)
			moreManager.Show ();
	}


}
