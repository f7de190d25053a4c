/*
 * Runs the shop scene where a customer arrives and places a shoe order. Start copies the colour
 * palette into CommonManager and either waits behind a closed door or, once the door was opened
 * earlier, brings a customer in after a second. A random character walks in over two timed moves,
 * customerList picks one requested index per shoe part, and ShowOrder draws that order on the
 * board and writes its sprites, colours and indices to CommonManager, where the design scene reads
 * them.
 */
using SolbeRix.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

#pragma warning disable

public class BoyshopMenu : MonoBehaviour
{
    public GameObject Characters,startPos,EndPos,MidPos,popup,popupImg,OrderPopup,StartBtn,
        Arrow,Door,OpenBtn,DoorPos,DoorPos1 ,newStartPos,NewMidPos , TempChar,
        ShoeTop, ShoeTopGloss, ShoeHeel , ShoeHeelGloss , Pattern , holes , Laces,ShoeMask, OutStartPos , OutmidPosPos , OuterParent;
    public GameObject[] chars, CharPopUps;
    private int curChar , NewCurChar;
    /// <summary>
    /// Only element 0 of each array is read, giving the requested index for one shoe part.
    /// </summary>
    int[] arr0 = new int[8], arr1 = new int[8], arr2 = new int[8], arr3 = new int[8], arr4 = new int[8], arr5 = new int[8], arr6 = new int[8];
    /// <summary>
    /// Requested index per part: 0 top shape, 1 top colour, 2 heel shape, 3 heel colour, 4 pattern,
    /// 5 holes, 6 laces.
    /// </summary>
    public int[] CurAskList1 = new int[7];
    public Sprite[] ShoeTopSpr, ShoeTopGlossSpr, ShoeHeelSpr , ShoeHeelGlossSpr , PatternSpr , holesSpr , LacesSpr,PopupMaskSprs;
    public Color[] ShoeColor;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < ShoeColor.Length; i++)
        {
            // CommonManager.myColor1 must hold at least as many entries as ShoeColor.
            CommonManager.myColor1[i] = ShoeColor[i];
        }
        // openShop sets isDoorOpened1, so after the first opening later visits skip the door and a
        // customer enters after one second.
        if (!CommonManager.isDoorOpened1)
        {
            OpenBtn.SetActive(true);
            Door.GetComponent<Animator>().enabled = false;
            Door.SetPosition(DoorPos);
        }
        else
        {
            Door.SetActive(false);
            OpenBtn.SetActive(false);
            Invoke("newCharEntry", 1f);
        }
    }

    public void openShop()
    {
        Door.GetComponent<Animator>().enabled = true;
        OpenBtn.SetActive(false);
        Door.Play("DoorOpen");
        Invoke("newCharEntry", 1f);
        CommonManager.isDoorOpened1 = true;
    }

    //Arrival of the Child to buy the shoe..........
    void newCharEntry()
    {
        // Random.Range with int bounds excludes the upper bound, so tmp is a valid index into
        // chars and, by the same count, CharPopUps.
        int tmp = Random.Range(0, chars.Length);
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i].SetActive(false);
        }
        NewCurChar = tmp;
        customerList();
        CommonManager.curChar1 = NewCurChar;
        chars[tmp].SetActive(true);
        chars[NewCurChar].transform.SetParent(OuterParent.transform);
        // The move passes MoveInsideShop by name, which in turn passes showPopup, chaining the
        // walk outside, the walk in and the speech popup.
        chars[NewCurChar].moveTo(OutStartPos, OutmidPosPos, 3f, this.gameObject, "MoveInsideShop");
        chars[NewCurChar].scaleTo(0.8f,0.8f,0.8f,3f);

    }
    //Moving Child inside the shop.........
    void MoveInsideShop()
    {
        chars[NewCurChar].moveTo(OutmidPosPos, NewMidPos, 3f, this.gameObject, "showPopup");
    }
    //Showing Popup of SHoe ASKED...........
    void showPopup()
    {
        print("Hello------" + NewCurChar);
        CharPopUps[NewCurChar].popUp(0f, 1f, 0.75f);
    }

    void customerList()
    {
        arr0.GenerateRandArray(8);
        arr1.GenerateRandArray(8);
        arr2.GenerateRandArray(8);
        arr3.GenerateRandArray(8);
        arr4.GenerateRandArray(8);
        arr5.GenerateRandArray(8);
        arr6.GenerateRandArray(8);

        // Each value indexes the sprite arrays or ShoeColor in SetShopOnOrder, so it must stay
        // below their lengths.
        CurAskList1[0] = arr0[0];
        CurAskList1[1] = arr1[0];
        CurAskList1[2] = arr2[0];
        CurAskList1[3] = arr3[0];
        CurAskList1[4] = arr4[0];
        CurAskList1[5] = arr5[0];
        CurAskList1[6] = arr6[0];
    }
    //Showing Order Board..........
    public void ShowOrder()
    {
        popup.SetActive(false);
        SetShopOnOrder();
        OrderPopup.SetActive(true);
        OrderPopup.popUp(0f, 1f, 1f);
        // Setting orderCreated1 makes the design scene load this palette and order board.
        CommonManager.orderCreated1 = true;
        StartBtn.SetActive(true);
    }
    //Setting Shoe On SHop Order
    void SetShopOnOrder()
    {
        // Index 0 picks the top sprite, its gloss and the popup mask together, and index 2 picks
        // the heel with its gloss.
        ShoeTop.SetSprite(ShoeTopSpr[CurAskList1[0]],100);
        ShoeMask.SetSprite(PopupMaskSprs[CurAskList1[0]], 100);
        ShoeTopGloss.SetSprite(ShoeTopGlossSpr[CurAskList1[0]],100);
        ShoeTop.GetComponent<UnityEngine.UI.Image>().color = ShoeColor[CurAskList1[1]];
        ShoeHeel.SetSprite(ShoeHeelSpr[CurAskList1[2]],100);
        ShoeHeelGloss.SetSprite(ShoeHeelGlossSpr[CurAskList1[2]],100);
        ShoeHeel.GetComponent<UnityEngine.UI.Image>().color = ShoeColor[CurAskList1[3]];
        Pattern.SetSprite(PatternSpr[CurAskList1[4]],100);
        holes.SetSprite(holesSpr[CurAskList1[5]],100);
        Laces.SetSprite(LacesSpr[CurAskList1[6]],100);
        CommonManager.shoeOrderSpr1[0] = ShoeTopSpr[CurAskList1[0]];
        CommonManager.shoeOrderSpr1[1] = ShoeTopGlossSpr[CurAskList1[0]];
        CommonManager.ShoemaskSpr = PopupMaskSprs[CurAskList1[0]];
        CommonManager.shoeOrderColor1[0] = ShoeColor[CurAskList1[1]];
        CommonManager.shoeOrderColor1[1] = ShoeColor[CurAskList1[3]];
        CommonManager.shoeOrderSpr1[2] = ShoeHeelSpr[CurAskList1[2]];
        CommonManager.shoeOrderSpr1[3] = ShoeHeelGlossSpr[CurAskList1[2]];
        CommonManager.shoeOrderSpr1[4] = PatternSpr[CurAskList1[4]];
        CommonManager.shoeOrderSpr1[5] = holesSpr[CurAskList1[5]];
        CommonManager.shoeOrderSpr1[6] = LacesSpr[CurAskList1[6]];
        // These indices are what LevelEnd in the design scene scores the design against.
        for (int i = 0; i < CurAskList1.Length; i++)
        {
            CommonManager.curOrderID1[i] = CurAskList1[i];
        }
    }
}
