/*
 * Runs a drag-to-bowl sequence in which table items are shown in sets and only the item at
 * curCount may be dropped on the Bowl. Start names each table item by its index and hides the bowl
 * copies, InitLevel shows the first set, and ShowNextItem prompts one item. BeginDragItems,
 * onDragItems and DropItems move the item, and each correct drop plays its animation and sound
 * before the next prompt. When a set runs out, checkLevelEnd swaps in the next set or ends the
 * level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;


public class DonutMixing : MonoBehaviour {

	SettingsManager settingMngr;
	public GameObject[] TableItems, BowlItems, BowlItemsAnim,DragItems,Arrow;
	public GameObject AD, nextBtn,moreBtn,MixPart,Bowl,HandArrow,curObj;

	public Sprite[] whiskSpr;
    public GameObject Panel;
    public string skipObjects;

	/// <summary>
	/// ItemSeperator[0] is the end index of the first set, and each later value is the size of the
	/// next set; for {3,2} items 0-2 are shown, then items 3-4.
	/// </summary>
	public int[] ItemSeperator;
	public int curDragID, askID, endIndx, setCount,startIndx;
	public float[] AnimTime;
	public bool isWorking;
	public bool isSkipped;


	float dist;

	public bool isOnStart = true;

	float popSpeed = 1.0f;

	public bool isCustomMode;

	public UnityEvent CustomEvent;
	public int MixingToolID = 5;

	// Use this for initialization
	void Start () {
		settingMngr  = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
		for (int i = 0; i < TableItems.Length; i++) 
		{
			// BeginDragItems parses this name back into curDragID, so TableItems, BowlItems,
			// BowlItemsAnim, DragItems and AnimTime all share this index.
			TableItems [i].name = i.ToString ();
			TableItems [i].SetScale (0f);
			TableItems [i].EnableDrag (false);
			BowlItems [i].SetActive (false);
			BowlItemsAnim [i].SetActive (false);
		}


		if(isOnStart)
		{
			Invoke ("InitLevel", 1f);
		}


	}

	void InitLevel()
	{
		
		 endIndx = TableItems.Length;
		// With no separators the whole table is one set.
		if (ItemSeperator.Length > 0) {
			endIndx = ItemSeperator [setCount];
		}

		for (int i = 0; i < endIndx; i++) {
			TableItems [i].popUp (0f, 1, popSpeed);

		}
		ShowNextItem ();
	}

	void ShowNextItem()
	{
		isSkipped = false;
		if (curCount < endIndx) {
			TableItems[curCount].EnableDrag (true);

			HandArrow.arrowhandAnim (TableItems[curCount], Bowl, 1f);
			askID = curCount;

            for (int i = 0; i < skipObjects.Length; i++)
            {
				// Each character of skipObjects is parsed as a single digit, so only items 0-9 can
				// be listed and any other character throws; a listed item gets no bowl copy in
				// DoRequiredAnim.
				if (askID == int.Parse (skipObjects[i].ToString ())) 
				{
					isSkipped = true;
				}
            }

        } else {
			
			checkLevelEnd ();
		}
	}

	public void BeginDragItems(GameObject obj)
	{
		HandArrow.HideHand ();
		curDragID = int.Parse (obj.name);

		// When a DragItems entry is set, it is moved in place of the table item that was touched.
		if (DragItems [curDragID] != null) {
			curObj = DragItems [curDragID];
		}
		else 
		{
			curObj = obj;
		}

		curObj.transform.SetAsLastSibling ();
		// Pos is where the dragged object is put back after every drop, hit or miss.
		Pos = curObj.GetPosition ();
	}

	public void onDragItems()
	{
		curObj.getMousePosition ();
	}
	Vector3 Pos;

	int curCount;
	public void DropItems()
	{
		dist = curObj.getDistance (Bowl);

		// A drop counts only within 2 units of the Bowl and only for the item being asked for;
		// otherwise the object simply snaps back.
		if (dist <  2 && askID == curDragID) {
			curCount++;
			curObj.EnableDrag (false);
			curObj.SetActive (false);
			DoRequiredAnim (curDragID);

		}

		curObj.SetPosition (Pos);

	}

    void DoRequiredAnim(int n)
    {
        if (!isSkipped)
        {
            BowlItems[n].SetActive(true);
            BowlItems[n].FadeTo(0, 1f, AnimTime[n]);
        }
        BowlItemsAnim[n].SetActive(true);
        // Both calls use the same AnimTime[n] delay, so the next item is offered once this item's
        // animation time has passed.
        Invoke("resetTool", AnimTime[n]);
        Invoke("ShowNextItem", AnimTime[n]);

		if (MixingToolID == n) {
			StartMixing();
		}

        // Only items 0, 1, 3 and 4 have a drop sound here.
        if (n == 0) {
			settingMngr.PlayParticleSnd (3);

		}
        else if (n == 1 || n == 4){
			settingMngr.PlayParticleSnd (10);
		}
        else if (n == 3){
			settingMngr.PlayParticleSnd (0);
		}
	}

    void resetTool()
    {
		settingMngr.StopSounds ();
        // curDragID still holds the index of the item that was just dropped.
        BowlItems[curDragID].SetActive(true);
        TableItems[curDragID].SetActive(true);
        BowlItemsAnim[curDragID].SetActive(false);
    }

	/// <summary>
	/// Checks the level end and adds the items.
	/// </summary>
	void checkLevelEnd()
	{
        setCount++;

        if (setCount < ItemSeperator.Length)
        {
			if (isCustomMode) {
				CustomEvent.Invoke ();
			}


			// The previous set is the ItemSeperator[setCount - 1] items that end at endIndx; with
			// {3,2} this hides items 0-2 and shows 3-4, and endIndx then becomes 5.
			for (int i = endIndx - ItemSeperator [setCount - 1]; i < endIndx; i++) 
			{
				print ("For" + i);
				TableItems [i].popUp (1f, 0, popSpeed);
			}

			for (int i = endIndx ; i < endIndx + ItemSeperator[setCount]; i++) 
			{
				if (isCustomMode) {
					TableItems [i].SetActive (false);
				}

				TableItems [i].popUp (0f, 1, popSpeed);
			}

			startIndx =	endIndx;
			endIndx += ItemSeperator [setCount];
			// In custom mode selectWhisk offers the next item.
			if (!isCustomMode) {
				ShowNextItem ();
			}


		} else {

			// After the last set only startIndx to endIndx is hidden; with no separators startIndx
			// is 0, so the whole table goes.
			for (int i = startIndx; i < endIndx; i++) {
				TableItems [i].popUp (1f, 0, popSpeed);
			}

			LevelEnd ();
		}
	}

	/// <summary>
	/// Hideobjs the and show panel.
	/// </summary>
	public void hideObjAndShowPanel()
	{
		print ("hi");
		Panel.SetActive (true);
	}

	/// <summary>
	/// Selects the type of the whisk.
	/// </summary>
	/// <param name="n">N.</param>
	public void selectWhisk(int n)
	{
		// Index 5 is fixed here and matches the default MixingToolID.
		TableItems [5].SetSprite (whiskSpr [n],100f,true);
		BowlItemsAnim [5].SetSprite (whiskSpr [n]);
		Panel.Play ("PanelOut", true);
		ShowNextItem ();
	}

	/// <summary>
	/// Starts the mixing.
	/// </summary>
	void StartMixing()
	{
		

		settingMngr.PlayParticleSnd (11);
		// Only the bowl items before MixingToolID are faded.
		for (int i = 0; i < MixingToolID; i++) 
		{
			BowlItems [i].FadeTo (1f, 0f, 3f);
		}
		MixPart.SetActive (true);
	}

	/// <summary>
	/// Levels the end.
	/// </summary>
	void LevelEnd()
	{
		if (AD != null) {
			AD.SetActive (true);
		}

		if (moreBtn != null) {
			moreBtn.SetActive (true);
		}

		nextBtn.SetActive (true);

		settingMngr.LevelFinishSnd ();
	}
}
