/*
 * Runs the shoe design step: the player drags numbered items onto the shoe through a fixed
 * sequence of panel groups, and the chosen parts are scored against the customer's order. The
 * current group selects what a drop does. Choices go to curDesignID and to the shared sprite and
 * color slots in CommonManager. ShowNextPanel moves to the next group, and after the last one
 * LevelEnd compares curDesignID with CommonManager.curOrderID and shows the match percentage. The
 * order image and the color palette come from CommonManager, where the shop menu left them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;
public class ShoeDecor : MonoBehaviour {

	public GameObject ShoeTop, ShoeTopColor, ShoeTopColorD, shoeTopGlossy, Panel;
	public GameObject ShoeHeel, ShoeHeelColor, ShoeHeelColorD,ShoeHeelGlossy;
	public GameObject shoeMask, ShoePattern, DuplicateObj, DesignParent, ShoeTop1, ShoeTopGloss1, ShoeHeel1, ShoeHeelGloss1, Pattern1, ShoeMask1;
	public GameObject DeleteBtn, Design, billingBtn, OrderPopup, closeBtn, RedesignBtn;
	public GameObject loader, bar, matchedTxt, PercentTxt, OrderTxt;
	public GameObject doneBtn, nextBtn, AD, moreBtn;
	public GameObject[] PanelGroups;
	public Sprite[] ShoeTopColorSpr, shoeTopGlossySpr, ShoeHeelColorSpr, shoeHeelGlossySpr;
	public Sprite[] DesignSpr, PatternSpr,HoleSpr,laceSpr,StoneSpr;
	public Color[] ShoeColors;
	public string levelName;
	public ParticleSystem StarParticle;
	 /// <summary>
	 /// curDragID is the index read from the dragged item's name, curGroup is the active panel
	 /// group, and curColorID keeps the last dropped color until ResetShoeD applies it.
	 /// </summary>
	 int curDragID, curGroup,curColorID;
	/// <summary>
	/// Slots 0 to 4 hold the top shape, top color, heel shape, heel color and pattern, in the same
	/// order as CommonManager.curOrderID, so LevelEnd can compare them index by index.
	/// </summary>
	public int[] curDesignID = new int[5];
	GameObject curObj;
	float dist;
	Vector3 Pos;
	/// <summary>
	/// The chosen top and heel shapes; changeButtonColors uses them to draw the color buttons in
	/// the matching shape.
	/// </summary>
	public int[] shoeShape = new int[2];
	SettingsManager settingMngr;
	private void Start()
	{
		settingMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
		// Uses the palette the shop menu stored, so a color index here means the same color as the
		// ordered one.
		if (CommonManager.orderCreated)
		{
			ShoeColors = new Color[CommonManager.myColor.Length];
			for (int i = 0; i < ShoeColors.Length; i++)
			{
				ShoeColors[i] = CommonManager.myColor[i];
			}
		}
		setOrderBoard();
		curGroup = 0;
		showPanelGroups();
	}
	/// <summary>
	/// Copies the ordered shoe onto the order board, and only when the shop menu has created an
	/// order.
	/// </summary>
	void setOrderBoard()
	{
		if (CommonManager.orderCreated)
		{
			ShoeTop1.SetSprite(CommonManager.shoeOrderSpr[0], 100, true);
			ShoeMask1.SetSprite(CommonManager.shoeOrderSpr[0], 100, true);
			ShoeTopGloss1.SetSprite(CommonManager.shoeOrderSpr[1], 100, true);
			ShoeTop1.GetComponent<Image>().color = CommonManager.shoeOrderColor[0];
			ShoeHeel1.SetSprite(CommonManager.shoeOrderSpr[2], 100, true);
			ShoeHeelGloss1.SetSprite(CommonManager.shoeOrderSpr[3], 100, true);
			ShoeHeel1.GetComponent<Image>().color = CommonManager.shoeOrderColor[1];
			Pattern1.SetSprite(CommonManager.shoeOrderSpr[4], 100, true);
		}
	}
	public void showOrder()
	{
		// Dragging is turned off while the popup is centered and turned back on by closeOrder when
		// it returns to the corner.
		OrderPopup.EnableDrag(false);
		OrderPopup.Play("MoveToCenter", true);
		closeBtn.SetActive(true);
	}
	public void closeOrder()
	{
		OrderPopup.EnableDrag(true);
		closeBtn.SetActive(false);
		OrderPopup.Play("MoveToCorner", true);
	}
	/// <summary>
	/// Hides every group and shows only curGroup, so just one set of items can be dragged at a
	/// time.
	/// </summary>
	void showPanelGroups()
	{	
		Panel.Play("PanelIn", true);
		for (int i = 0; i < PanelGroups.Length; i++)
		{
			PanelGroups[i].SetActive(false);
		}
		PanelGroups[curGroup].SetActive(true);
	}
	public void beginDrag(GameObject obj)
	{
		curObj = obj;
		Pos = curObj.GetPosition();
		// The item's name must be a plain integer, since int.Parse throws otherwise; that number
		// indexes the sprite and color arrays of the current group.
		curDragID = int.Parse(curObj.name);
	}
	public void onDrag()
	{
		curObj.getMousePosition();
	}
	/// <summary>
	/// A drop counts only within a distance of the shoe part: 4 for most groups, 2 for patterns.
	/// Groups 0 to 4 record a scored choice, and groups 5 and 6 only decorate.
	/// </summary>
	public void EndDrag()	
	{
		
		
		if (curGroup == 0)//draggin shoeTop design
		{ 
			dist = curObj.getDistance(ShoeTopColor);
			if (dist < 4)//  Dragging object near tp shoeTOpColor
			{
				

				ShoeTop.SetActive(true);
				ShoeTop.popUp(0.0f, 1f, 0.5f);
				ShoeTopColor.SetSprite(ShoeTopColorSpr[curDragID], 100, true);
				shoeMask.SetSprite(ShoeTopColorSpr[curDragID], 100, false);
				ShoeTopColorD.SetSprite(ShoeTopColorSpr[curDragID], 100, true);
				ShoeTopColorD.SetActive(false);
				shoeTopGlossy.SetSprite(shoeTopGlossySpr[curDragID], 100, true);
				StarParticle.Play();
				doneBtn.SetActive(true);
				shoeShape[0] = curDragID;
				curDesignID[0] = curDragID;
				CommonManager.ShoeObjSprs[0] = ShoeTopColorSpr[curDragID];
				CommonManager.ShoeObjSprs[1] = shoeTopGlossySpr[curDragID];
				settingMngr.RevealSnd();

			}
		}
		if (curGroup == 1)//draggin shoeTop Color
		{
			dist = curObj.getDistance(ShoeTopColor);
			if (dist < 4)//  Dragging object near tp shoeTOpColor
			{
				// The duplicate color layer plays a fill animation over the top; the real color is
				// set later by ResetShoeD.
				ShoeTopColorD.SetActive(true);
				ShoeTopColorD.GetComponent<Image>().color = ShoeColors[curDragID];
				curColorID = curDragID;
				ShoeTopColorD.Play("FillColor", true);
				doneBtn.SetActive(true);
				StarParticle.Play();
				// 0.833 seconds later ResetShoeD copies the color onto the base layer and hides
				// the duplicate.
				Invoke("ResetShoeD", 0.833f);
				curDesignID[1] = curDragID;
				CommonManager.shoeObjcolrs[0] = ShoeColors[curDragID];
				settingMngr.RevealSnd();

			}
		}
		if (curGroup == 2)//Dragging Heel
		{ 
			dist = curObj.getDistance(ShoeHeelColor);
			if (dist < 4)//  Dragging object near tp ShoeHeelColor
			{
				

				ShoeHeel.SetActive(true);
				ShoeHeel.popUp(0.0f, 1f, 0.5f);
				ShoeHeelColor.SetSprite(ShoeHeelColorSpr[curDragID], 100, true);
				ShoeHeelColorD.SetSprite(ShoeHeelColorSpr[curDragID], 100, true);
				ShoeHeelColorD.SetActive(false);
				ShoeHeelGlossy.SetSprite(shoeHeelGlossySpr[curDragID], 100, true);
				StarParticle.Play();
				doneBtn.SetActive(true);
				shoeShape[1] = curDragID;
				curDesignID[2] = curDragID;
                CommonManager.ShoeObjSprs[2] = ShoeHeelColorSpr[curDragID];
                CommonManager.ShoeObjSprs[3] = shoeHeelGlossySpr[curDragID];
                settingMngr.RevealSnd();
            }
		}
		if (curGroup == 3)//draggin shoeHeel Color
		{
			dist = curObj.getDistance(ShoeHeelColor);
			if (dist < 4)//  Dragging object near tp ShoeHeelColor
			{
				ShoeHeelColorD.SetActive(true);
				curColorID = curDragID;
				ShoeHeelColorD.GetComponent<Image>().color = ShoeColors[curDragID];
				ShoeHeelColorD.Play("FillColor",true);
				doneBtn.SetActive(true);
				StarParticle.Play();
				Invoke("ResetShoeD", 0.833f);
				curDesignID[3] = curDragID;
				CommonManager.shoeObjcolrs[1] = ShoeColors[curDragID];
				settingMngr.RevealSnd();
			}
		}
		if (curGroup == 4)
		{
			dist = curObj.getDistance(ShoeTopColor);
			// A pattern needs a closer drop than the other groups, under 2 units instead of 4.
			if (dist < 2)
			{
				doneBtn.SetActive(true);
				shoeMask.SetActive(true);
				ShoePattern.SetActive(true);
				ShoePattern.FadeTo(0, 1, 0.5f);
				ShoePattern.SetSprite(PatternSpr[curDragID],100.0f,true);
				DeleteBtn.SetActive(true);
				StarParticle.Play();
				curDesignID[4] = curDragID;
				CommonManager.ShoeObjSprs[4] = PatternSpr[curDragID];
			    settingMngr.RevealSnd();
            }	
		}
		// The big design is not stored in curDesignID, so it has no effect on the score; LevelEnd
		// only saves its sprite and position.
		if (curGroup == 5)
		{
			dist = curObj.getDistance(ShoeTopColor);
			if (dist < 4)
			{
				doneBtn.SetActive(true);
				Design.SetActive(true);
				Design.SetSprite(DesignSpr[curDragID],100.0f,true);
				DeleteBtn.SetActive(true);
				settingMngr.RevealSnd();
			}			
		}
		if (curGroup == 6)
		{
			dist = curObj.getDistance(ShoeTopColor);
			if (dist < 4)
			{
				doneBtn.SetActive(true);
				// Every stone drop adds a new copy under DesignParent, so stones pile up until
				// deleteItems clears them.
				GameObject temp = Instantiate(DuplicateObj);
				temp.SetSprite(StoneSpr[curDragID], 100.0f, true);
				temp.transform.position = curObj.transform.position;
				temp.transform.SetParent(DesignParent.transform);
				temp.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				DeleteBtn.SetActive(true);
				settingMngr.RevealSnd();
			}
		}
		// The dragged item always snaps back to where it started, whether or not the drop counted.
		curObj.SetPosition(Pos);
	}
	public void ShowNextPanel()
	{
		settingMngr.BtnClickSnd();
		DeleteBtn.SetActive(false);
		doneBtn.SetActive(false);
		
		Panel.Play("PanelOut", true);
		// The old panel slides out first, and the next group is shown 0.7 seconds later so the in
		// animation starts after the out animation.
		curGroup++;
		print(curGroup);
		if (curGroup < PanelGroups.Length)
		{
			Invoke("showPanelGroups", 0.7f);
			// Entering a color group repaints its buttons in the shape picked in the step before,
			// for example the heel shape chosen in group 2 when group 3 opens.
			if (curGroup == 1 || curGroup == 3)
			{
				changeButtonColors();
			}
		}
		else
		{
			LevelEnd();
		}

	}

	/// <summary>
	/// Button i gets the selected shape sprite tinted with ShoeColors[i], so each panel needs at
	/// least as many colors as it has buttons.
	/// </summary>
	void changeButtonColors()
	{
		for (int i = 0; i < PanelGroups[1].transform.childCount; i++)
		{
			PanelGroups[1].transform.GetChild(i).gameObject.GetComponent<Image>().sprite = ShoeTopColorSpr[shoeShape[0]];
			PanelGroups[1].transform.GetChild(i).gameObject.GetComponent<Image>().color = ShoeColors[i];

		}
		for (int i = 0; i < PanelGroups[3].transform.childCount; i++)
		{
			PanelGroups[3].transform.GetChild(i).gameObject.GetComponent<Image>().sprite = ShoeHeelColorSpr[shoeShape[1]];
			PanelGroups[3].transform.GetChild(i).gameObject.GetComponent<Image>().color = ShoeColors[i];
		}
	}
	void ResetShoeD()
	{
		// Reads curGroup when it fires, not when it was scheduled, so it only sets a color while
		// group 1 or 3 is still active.
		if (curGroup == 1)
		{
			ShoeTopColor.GetComponent<Image>().color = ShoeColors[curColorID];
			ShoeTopColorD.SetActive(false);
		}
		else if (curGroup == 3)
		{
			ShoeHeelColor.GetComponent<Image>().color = ShoeColors[curColorID];
			ShoeHeelColorD.SetActive(false);
		}
	}
	/// <summary>
	/// Removes only what the current group added: the pattern, the big design, or every stone.
	/// </summary>
	public void deleteItems()
	{
		DeleteBtn.SetActive(false);
		if (curGroup == 4)
		{
			shoeMask.SetActive(false);
			// -1 matches no order, so a deleted pattern no longer scores.
			curDesignID[4] = -1;
			CommonManager.ShoeObjSprs[4] = null;
		}
		else if (curGroup == 5)
		{
			Design.SetActive(false);
		}
		else if (curGroup == 6)
		{

			for (int i = 0; i < DesignParent.Length(); i++)
			{
				Destroy(DesignParent.transform.GetChild(i).gameObject);
			}
		}
	}
	/// <summary>
	/// Counts how many of the five slots match the order; for example, a correct top shape, top
	/// color and heel shape with the wrong heel color and pattern gives cur = 3 out of 5.
	/// </summary>
	void LevelEnd() 
	{
		float cur = 0;
		for (int i = 0; i < curDesignID.Length; i++)
		{
			if (CommonManager.curOrderID[i] == curDesignID[i] )
			{
				cur++;
			}
		}
		// barRange drives both the bar scale and the label, so a result of 0.6 shows as "60%".
		float barRange = gameObject.SetRange(cur, 0, curDesignID.Length);
		OrderPopup.EnableDrag(false);
		OrderPopup.Play("MoveToCenter", true);
		RedesignBtn.SetActive(true);
		billingBtn.SetActive(true);
		loader.SetActive(true);
		bar.scaleTo(barRange, 1, 1, 2);
		PercentTxt.SetActive(true);
		PercentTxt.GetComponent<Text>().text = barRange * 100 + "%";
		matchedTxt.SetActive(true);
		OrderTxt.SetActive(false);
		settingMngr.LevelFinishSnd();
		// Saves the big design and every stone's sprite and local position in CommonManager so the
		// finished shoe can be built again from them.
		CommonManager.designBigSprite = Design.GetSprite();
		CommonManager.designBigPos = Design.GetLocalPosition();
		CommonManager.designCount = DesignParent.transform.childCount;
		for (int i = 0; i < DesignParent.transform.childCount; i++)
		{
			CommonManager.designPos[i] = DesignParent.transform.GetChild(i).gameObject.GetLocalPosition();
			CommonManager.designSprite[i] =  DesignParent.transform.GetChild(i).gameObject.GetSprite();
		}
		if(AD != null) {
			AD.SetActive (true);
		}
		if(moreBtn != null) {
			moreBtn.SetActive (true);
		}
	}

	public void ReloadScene()
	{
		// Reloading the active scene restarts the design from the first group.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
