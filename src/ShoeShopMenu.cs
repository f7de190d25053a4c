/*
 * Runs the shop front: it opens the door, brings in a random customer, makes up a random order and
 * puts that order in CommonManager for the design scene. Start copies the color palette first so
 * both scenes index the same colors. characterEnter builds the order through customerList, and
 * ShowOrder draws it and sets orderCreated, which the design scene checks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;
public class ShoeShopMenu : MonoBehaviour {
    

    public GameObject Characters,startPos,EndPos,MidPos,popup,popupImg,OrderPopup,StartBtn,Arrow,Door,OpenBtn,DoorPos;
    public GameObject ShoeTop, ShoeTopGloss, ShoeHeel, ShoeHeelGloss, Pattern,ShoeMask;
    public GameObject[] chars;
    public Sprite[] ShoeTopSpr, ShoeTopGlossSpr, ShoeHeelSpr, ShoeHeelGlossSpr,PatternSpr;
    public Color[] ShoeColor;
    int curChar;
    /// <summary>
    /// Holds the output of GenerateRandArray; only the first entry of each array becomes part of
    /// the order.
    /// </summary>
    int[] arr0 = new int[18];
    int[] arr1 = new int[18];
    int[] arr2 = new int[18];
    int[] arr3 = new int[18];
    int[] arr4 = new int[18];
    /// <summary>
    /// Order indices: top shape, top color, heel shape, heel color, pattern.
    /// </summary>
    public int[] CurAskList = new int[5];

    void Start()
    {
        for (int i = 0; i < ShoeColor.Length; i++)
        {
            // CommonManager.myColor is filled before anything else so the design scene finds the
            // same palette.
            CommonManager.myColor[i] = ShoeColor[i];
        }
        // Once the door has been opened it stays open on later visits, and the customer walks in
        // after one second.
        if (!CommonManager.isDoorOpened)
        {
            OpenBtn.SetActive(true);
            Door.GetComponent<Animator>().enabled = false;
            Door.SetPosition(DoorPos);
        }
        else
        {
            OpenBtn.SetActive(false);
            Invoke("characterEnter", 1);
        }
    }
    public void openShop()
    {
        Door.GetComponent<Animator>().enabled = true;
        OpenBtn.SetActive(false);
        Door.Play("DoorOpen",true);
        Invoke("characterEnter", 1);
        CommonManager.isDoorOpened = true;
    }
    void characterEnter()
    {
        int rand = Random.Range(0, chars.Length);
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i].SetActive(false);           
        }
        customerList();
        curChar = rand;
        CommonManager.curChar = curChar;
        chars[rand].SetActive(true);       
        // Moves the customer from startPos to MidPos over 3 units of time, then calls showPopup on
        // this object.
        Characters.moveTo(startPos,MidPos, 3, this.gameObject, "showPopup");
    }    
    void showPopup()
    {
        popup.popUp(0, 1f, 0.75f);
    }
    void customerList()
    {
        arr0.GenerateRandArray(18);
        // The two color slots pass 15 and the other slots pass 18.
        arr1.GenerateRandArray(15);
        arr2.GenerateRandArray(18);
        arr3.GenerateRandArray(15);
        arr4.GenerateRandArray(18);
        CurAskList[0] = arr0[0];
        CurAskList[1] = arr1[0];
        CurAskList[2] = arr2[0];
        CurAskList[3] = arr3[0];
        CurAskList[4] = arr4[0];
    }
    public void ShowOrder()
    {
        popup.SetActive(false);
        SetShopOnOrder();
        OrderPopup.SetActive(true);
        OrderPopup.popUp(0, 1, 1f);
        CommonManager.orderCreated = true;
        StartBtn.SetActive(true);
    }
    void SetShopOnOrder() 
    {
        // Color entries index ShoeColor, and shape and pattern entries index their sprite arrays,
        // so each array must be longer than the largest value in its slot.
        ShoeTop.SetSprite(ShoeTopSpr[CurAskList[0]], 100, true);
        ShoeMask.SetSprite(ShoeTopSpr[CurAskList[0]], 100, true);
        ShoeTopGloss.SetSprite(ShoeTopGlossSpr[CurAskList[0]],100,true);
        ShoeTop.GetComponent<Image>().color = ShoeColor[CurAskList[1]];
        ShoeHeel.SetSprite(ShoeHeelSpr[CurAskList[2]], 100, true);
        ShoeHeelGloss.SetSprite(ShoeHeelGlossSpr[CurAskList[2]], 100, true);
        ShoeHeel.GetComponent<Image>().color = ShoeColor[CurAskList[3]];
        Pattern.SetSprite(PatternSpr[CurAskList[4]], 100, true);
        CommonManager.shoeOrderSpr[0] = ShoeTopSpr[CurAskList[0]];
        CommonManager.shoeOrderSpr[1] = ShoeTopGlossSpr[CurAskList[0]];
        CommonManager.shoeOrderSpr[2] = ShoeHeelSpr[CurAskList[2]];
        CommonManager.shoeOrderSpr[3] = ShoeHeelGlossSpr[CurAskList[2]];
        CommonManager.shoeOrderSpr[4] = PatternSpr[CurAskList[4]];
        CommonManager.shoeOrderColor[0] = ShoeColor[CurAskList[1]];
        CommonManager.shoeOrderColor[1]= ShoeColor[CurAskList[3]];
        // These IDs are what ShoeDecor.LevelEnd compares against the player's choices.
        for (int i=0;i< CurAskList.Length;i++)
        {
            CommonManager.curOrderID[i] = CurAskList[i];
        }
    }
}
