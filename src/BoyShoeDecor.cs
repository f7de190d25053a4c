/*
 * Runs the shoe-design level: the player drags items from one panel group at a time onto the shoe,
 * and each accepted drop changes the shoe's images and records the choice. curGroup selects the
 * step (0 top shape, 1 top colour, 2 heel shape, 3 heel colour, 4 pattern, 5 holes, 6 laces) and
 * is also the slot written in curDesignID. beginDrag must run before onDrag and EndDrag, since it
 * sets the dragged object, its home position and its index. ShowNextPanel advances the steps, and
 * after the last one LevelEnd scores curDesignID against the order in CommonManager and stores the
 * finished design there.
 */
using SolbeRix.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;


#pragma warning disable

public class BoyShoeDecor : MonoBehaviour {
    public GameObject ShoeTop, ShoeTopColor, ShoeTopColorD, shoeTopGlossy,Panel,ShoeHeel,ShoeHeelColor,ShoeHeelColorD,ShoeHeelGlossy,shoeMask,ShoePattern,ShoeHoles,ShoeLace,ShoeHoles1,ShoeLace1,
        DuplicateObj,DesignParent,ShoeTop1,ShoeTopGloss1,ShoeHeel1,ShoeHeelGloss1,Pattern1,ShoeMask1,DeleteBtn,Design,billingBtn,OrderPopup,closeBtn,RedesignBtn,loader,bar,matchedTxt,PercentTxt,OrderTxt,
        doneBtn, nextBtn,AD,moreBtn;
    public GameObject[] PanelGroups;
    /// <summary>
    /// curDragID is the number parsed from the dragged object's name and indexes every sprite and
    /// colour array in EndDrag; curGroup is the active step.
    /// </summary>
    private int curDragID,curGroup;
    public Sprite[] ShoeTopColorSpr,shoeTopGlossySpr,ShoeHeelColorSpr,shoeHeelGlossySpr,DesignSpr,PatternSpr,HoleSpr,laceSpr,StoneSpr,MaskSpr,ShoePopupMaskSpr;
    public Color[] ShoeColors;
    /// <summary>
    /// One slot per step, holding the index chosen in that step; LevelEnd compares it entry by
    /// entry with CommonManager.curOrderID1, which uses the same layout.
    /// </summary>
    public int[] curDesignID = new int[7];
    /// <summary>
    /// Chosen top and heel shape indices, kept so changeButtonColors can show the colour buttons in
    /// the chosen shape.
    /// </summary>
    public int[] shoeShape = new int[2];
    /// <summary>
    /// Colour picked in step 1 or 3, saved for ResetShoeD, which runs after a delay.
    /// </summary>
    int curColorID;
    GameObject curObj;
    float dist;
    Vector3 Pos;
    public string levelName;
    public ParticleSystem StarParticle;
    private SettingsManager settingMngr;
    // Use this for initialization
    void Start () {
        // Needs an object named SettingPanel carrying SettingsManager, which plays every sound
        // this class triggers.
        settingMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
        if (CommonManager.orderCreated1)
        {
            // Takes all 8 entries of CommonManager.myColor1, so the palette from the menu needs at
            // least 8 colours.
            ShoeColors = new Color[CommonManager.myColor1.Length];
            for (int i = 0; i < ShoeColors.Length; i++)
            {
                ShoeColors[i] = CommonManager.myColor1[i];
            }
        }
        setOrderBoard();
        curGroup = 0;
        showPanelGroups();
	}

    //Setting Item on my Order Board..................
    void setOrderBoard()
    {
        // Shows the customer's requested shoe, written by the shop menu, on the corner order
        // board; with no order created the board keeps its scene sprites.
        if (CommonManager.orderCreated1)
        {
            ShoeTop1.SetSprite(CommonManager.shoeOrderSpr1[0], 100);
            Pattern1.SetSprite(CommonManager.shoeOrderSpr1[0], 100);
            ShoeMask1.SetSprite(CommonManager.ShoemaskSpr, 100);
            ShoeTopGloss1.SetSprite(CommonManager.shoeOrderSpr1[1], 100);
            ShoeTop1.GetComponent<UnityEngine.UI.Image>().color = CommonManager.shoeOrderColor1[0];
            ShoeHeel1.SetSprite(CommonManager.shoeOrderSpr1[2], 100);
            ShoeHeelGloss1.SetSprite(CommonManager.shoeOrderSpr1[3], 100);
            ShoeHeel1.GetComponent<UnityEngine.UI.Image>().color = CommonManager.shoeOrderColor1[1];
            Pattern1.SetSprite(CommonManager.shoeOrderSpr1[4], 100);
            ShoeHoles1.SetSprite(CommonManager.shoeOrderSpr1[5], 100);
            ShoeLace1.SetSprite(CommonManager.shoeOrderSpr1[6], 100);

            for (int i = 0; i < CommonManager.ShoeObjSprs1.Length; i++)
            {
                print("ShoeObjID----->>" + CommonManager.ShoeObjSprs1[i]);
            }
        }
    }
    //Order Board Popup.....
    public void showOrder()
    {
        OrderPopup.EnableDrag(false);
        OrderPopup.Play("MoveToCenter");
        closeBtn.SetActive(true);
    }
    public void closeOrder()
    {
        OrderPopup.EnableDrag(true);
        closeBtn.SetActive(false);
        OrderPopup.Play("MoveToCorner");
    }

    //Showing the current Panel Group..........
    void showPanelGroups()
    {
        Panel.Play("PanelIn");
        for (int i = 0; i < PanelGroups.Length; i++)
        {
            PanelGroups[i].SetActive(false);
        }
        PanelGroups[curGroup].SetActive(true);
    }

    //.......Drag Drop Functionality............
    public void beginDrag(GameObject obj)
    {
        curObj = obj;
        // Saved so EndDrag can return the item to its starting place after every drop, accepted or
        // not.
        Pos = curObj.GetPosition();
        // Item objects must be named with their index, such as 3; any other name makes int.Parse
        // throw.
        curDragID = int.Parse(curObj.name);
    }
    public void onDrag()
    {
        curObj.getMousePosition();
    }
    public void EndDrag()
    {
        //----------------1---------------------
        if (curGroup == 0)
        {
            dist = curObj.getDistance(ShoeTopColor);
            if(dist < 4f)
            {
                ShoeTop.SetActive(true);
                ShoeTop.popUp(0f, 1f, 0.5f);
                ShoeTopColor.SetSprite(ShoeTopColorSpr[curDragID], 100);
                shoeMask.SetSprite(MaskSpr[curDragID],100, false);
                // The colour overlay gets the new shape too but stays hidden until a colour is
                // dropped in step 1.
                ShoeTopColorD.SetSprite(ShoeTopColorSpr[curDragID], 100);
                ShoeTopColorD.SetActive(false);
                //Gloss..............
                shoeTopGlossy.SetSprite(shoeTopGlossySpr[curDragID], 100);
                StarParticle.Play();
                doneBtn.SetActive(true);
                shoeShape[0] = curDragID;
                curDesignID[0] = curDragID;
                // Slots 0 and 1 of ShoeObjSprs1 hold the top sprite and its gloss; 2 and 3 hold
                // the heel's, and 4 to 6 the pattern, holes and laces.
                CommonManager.ShoeObjSprs1[0] = ShoeTopColorSpr[curDragID];
                CommonManager.ShoeObjSprs1[1] = shoeTopGlossySpr[curDragID];
                settingMngr.RevealSnd();
            }
        }
        //----------------2-------------------------
        if (curGroup == 1)
        {
            dist = curObj.getDistance(ShoeTopColor);
            if(dist < 4f)
            {
                ShoeTopColorD.SetActive(true);
                // The colour goes onto the overlay, which plays its fill animation; 0.833 seconds
                // later ResetShoeD copies the same colour onto the base image and hides the
                // overlay. A second drop before then replaces curColorID, so both delayed calls
                // apply the latest colour.
                ShoeTopColorD.GetComponent<UnityEngine.UI.Image>().color = ShoeColors[curDragID];
                curColorID = curDragID;
                ShoeTopColorD.Play("FillColor");
                doneBtn.SetActive(true);
                StarParticle.Play();
                Invoke("ResetShoeD", 0.833f);
                curDesignID[1] = curDragID;
                // Slot 0 of shoeObjcolrs1 is the top colour and slot 1 the heel colour.
                CommonManager.shoeObjcolrs1[0] = ShoeColors[curDragID];
                settingMngr.RevealSnd();
                
            }
        }
        //---------------------3--------------------
        if (curGroup == 2)
        {
            dist = curObj.getDistance(ShoeHeelColor);
            if(dist <4f)
            {
                ShoeHeel.SetActive(true);
                ShoeHeel.popUp(0f, 1f, 0.5f);
                ShoeHeelColor.SetSprite(ShoeHeelColorSpr[curDragID], 100);
                ShoeHeelColorD.SetSprite(ShoeHeelColorSpr[curDragID], 100);
                ShoeHeelColorD.SetActive(false);
                //Gloss..............
                ShoeHeelGlossy.SetSprite(shoeHeelGlossySpr[curDragID], 100);
                StarParticle.Play();
                doneBtn.SetActive(true);
                shoeShape[1] = curDragID;
                curDesignID[2] = curDragID;
                CommonManager.ShoeObjSprs1[2] = ShoeHeelColorSpr[curDragID];
                CommonManager.ShoeObjSprs1[3] = shoeHeelGlossySpr[curDragID];
                settingMngr.RevealSnd();
            }
        }
        //--------------------4--------------------
        if (curGroup == 3)
        {
            dist = curObj.getDistance(ShoeHeelColor);
            if (dist < 4f)
            {
                ShoeHeelColorD.SetActive(true);
                curColorID = curDragID;
                ShoeHeelColorD.GetComponent<UnityEngine.UI.Image>().color = ShoeColors[curDragID];
                ShoeHeelColorD.Play("FillColor");
                doneBtn.SetActive(true);
                StarParticle.Play();
                Invoke("ResetShoeD", 0.833f);
                curDesignID[3] = curDragID;
                CommonManager.shoeObjcolrs1[1] = ShoeColors[curDragID];
                settingMngr.RevealSnd();
            }
        }
        //------------------5-----------------------
        if (curGroup == 4)
        {
            dist = curObj.getDistance(ShoeTopColor);
            // Patterns use a tighter 2-unit radius than the other steps.
            if(dist < 2f)
            {
                doneBtn.SetActive(true);
                shoeMask.SetActive(true);
                ShoePattern.SetActive(true);

                ShoePattern.FadeTo(0, 1, 0.5f);
                ShoePattern.SetSprite(PatternSpr[curDragID], 100);
                // The delete button is only turned on in steps 4 to 6, the steps whose parts
                // deleteItems hides.
                DeleteBtn.SetActive(true);
                StarParticle.Play();
                curDesignID[4] = curDragID;
                CommonManager.ShoeObjSprs1[4] = PatternSpr[curDragID];
                settingMngr.RevealSnd();
            }
        }
        //------------------6---------------------
        if (curGroup == 5)
        {
            dist = curObj.getDistance(ShoeTopColor);
            if (dist < 4f)
            {
                doneBtn.SetActive(true);
                ShoeHoles.SetActive(true);
                ShoeHoles.SetSprite(HoleSpr[curDragID], 100);
                curDesignID[5] = curDragID;
                CommonManager.ShoeObjSprs1[5] = HoleSpr[curDragID];
                DeleteBtn.SetActive(true);
                settingMngr.RevealSnd();
            }
        }
        //------------------7---------------------
        if (curGroup == 6)
        {
            dist = curObj.getDistance(ShoeTopColor);
            if (dist < 4f)
            {
                doneBtn.SetActive(true);
                ShoeLace.SetActive(true);
                ShoeLace.SetSprite(laceSpr[curDragID], 100);
                curDesignID[6] = curDragID;
                print("fnwifnweifnweinwoifweoiweoijweoijeio------------>>" + curDragID);
                CommonManager.ShoeObjSprs1[6] = laceSpr[curDragID];
                DeleteBtn.SetActive(true);
                settingMngr.RevealSnd();
            }
        }
        // Runs after every branch, so each item returns to where beginDrag found it.
        curObj.SetPosition(Pos);
    }

    //For Showing next Level Panel..............
    public void ShowNextPanel()
    {
        settingMngr.BtnClickSnd();
        // Hides this step's buttons before the panel slides out; the next group is shown 0.7
        // seconds later through Invoke.
        DeleteBtn.SetActive(false);
        doneBtn.SetActive(false);
        Panel.Play("PanelOut");
        curGroup++;
        print(curGroup);
        // curGroup reaching PanelGroups.Length means the last step is done; with seven groups,
        // pressing done on step 6 sets it to 7 and ends the level.
        if (curGroup< PanelGroups.Length)
        {
            Invoke("showPanelGroups", 0.7f);
            // Both colour groups are refreshed each time: entering step 1 gives the heel buttons
            // the current value of shoeShape[1], and entering step 3 redoes them with the chosen
            // heel.
            if(curGroup ==1 || curGroup == 3)
            {
                changeButtonColors();
            }
        }
        else
        {
            LevelEnd();
        }
    }

    //Changing Buttons Colors according to parents selection
    void changeButtonColors()
    {
        // Leaves the last two children of each group untouched; child i gets colour i, so
        // ShoeColors needs at least childCount minus two entries.
        for (int i = 0; i < PanelGroups[1].transform.childCount - 2; i++)
        {
            PanelGroups[1].transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ShoeTopColorSpr[shoeShape[0]];
            print("efnefnwekfnwekfnwjnjnjfnwekewk---------->>" + i);
            PanelGroups[1].transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color = ShoeColors[i];
        }
        for (int i = 0; i < PanelGroups[3].transform.childCount - 2; i++)
        {
            PanelGroups[3].transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ShoeHeelColorSpr[shoeShape[1]];
            PanelGroups[3].transform.GetChild(i).gameObject.GetComponent<UnityEngine.UI.Image>().color = ShoeColors[i];
        }
    }

    //For Changing Colors Again Colors back to default after Delay........
    void ResetShoeD()
    {
        // Acts only while curGroup is still 1 or 3, the colour steps that schedule it.
        if (curGroup == 1)
        {
            ShoeTopColor.GetComponent<UnityEngine.UI.Image>().color = ShoeColors[curColorID];
            ShoeTopColorD.SetActive(false);
        }
        else if(curGroup == 3)
        {
            ShoeHeelColor.GetComponent<UnityEngine.UI.Image>().color = ShoeColors[curColorID];
            ShoeHeelColorD.SetActive(false);
        }
    }
    //Deleting Some Items..........
    public void deleteItems()
    {
        DeleteBtn.SetActive(false);
        // Groups 4 to 6 fill the slot of their own number; -1 matches no order, so a deleted item
        // no longer scores, and the bill no longer gets its sprite.
        curDesignID[curGroup] = -1;
        CommonManager.ShoeObjSprs1[curGroup] = null;
        if (curGroup == 4)
        {
            shoeMask.SetActive(false);
        }
        else if(curGroup == 5)
        {
            ShoeHoles.SetActive(false);
        }
        else if(curGroup ==6)
        {
            ShoeLace.SetActive(false);
        }
    }

    //If Level End........
    void LevelEnd()
    {
        // Each of the seven slots that matches the order adds 0.5, so score runs from 0 to 3.5;
        // four matches give 2.
        float score = 0f;
        for (int i = 0; i < curDesignID.Length; i++)
        {
            if(CommonManager.curOrderID1[i] == curDesignID[i])
            {
                print("curOrderID---->>" + CommonManager.curOrderID1[i] + "curDesignID----->>" + curDesignID[i]);
                score += (1f / 2f);
            }
        }
        // The score goes to SetRange with bounds 0 and 5; its result sets the bar's x scale and,
        // times 100, the percent text.
        float barRange = ExtensionMethods.SetRange(gameObject, score, 0, 5);
        OrderPopup.EnableDrag(false);
        OrderPopup.Play("MoveToCenter");
        RedesignBtn.SetActive(true);
        billingBtn.SetActive(true);
        loader.SetActive(true);
        bar.scaleTo(barRange, 1f, 1f, 2f);
        PercentTxt.SetActive(true);
        PercentTxt.GetComponent<UnityEngine.UI.Text>().text = (barRange*100f) + "%";
        matchedTxt.SetActive(true);
        OrderTxt.SetActive(false);
        settingMngr.LevelFinishSnd();
        // Saves the big design sprite plus the position and sprite of each DesignParent child in
        // CommonManager; designPos and designSprite need room for every child.
        CommonManager.designBigSprite = Design.GetSprite();
        CommonManager.designBigPos = Design.GetLocalPosition();
        CommonManager.designCount = DesignParent.transform.childCount;
        for (int i = 0; i < DesignParent.transform.childCount; i++)
        {
            CommonManager.designPos[i] = DesignParent.transform.GetChild(i).gameObject.GetLocalPosition();
            CommonManager.designSprite[i] = DesignParent.transform.GetChild(i).gameObject.GetSprite();
        }
        // AD and moreBtn may be left unassigned, so both are null-checked.
        if(AD != null)
        {
            AD.SetActive(true);
        }
        if(moreBtn != null)
        {
            moreBtn.SetActive(true);
        }
    }

    //To Play Again Level
    public void ReloadScene()
    {
        // Loading the scene again gives a fresh instance starting at step 0, while CommonManager's
        // fields still hold the same order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
