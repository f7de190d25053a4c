/*
 * Static helpers and static state shared across scenes: random permutations, sizing UI images from
 * sprite bounds, building piles of money notes, stacking and shrinking a column of buttons inside
 * a panel, and coin and level progress saved in PlayerPrefs. checkHeight and setPosition work
 * together through the static Btns, panel3, resize, pos, btnHeight, btnSpace and parentStartY
 * fields, which callers must fill first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CommonManager : MonoBehaviour {

    public static Sprite[] dress = new Sprite[6];
    public static Sprite[] donut = new Sprite[7];

    /// <summary>
    /// Draws without replacement from 0 to maxN - 1, so ary's first maxN slots receive a random
    /// permutation; ary needs at least maxN elements and is filled in place and returned.
    /// </summary>
    public static int[] GenerateRandArray1(int[] ary, int maxN) {
        int temp = 0;
        List<int> aryTemp = new List<int>();
        for (int i = 0; i < maxN; i++) {
            aryTemp.Add(i);
        }
        for (int i = 0; i < maxN; i++) {
            temp = Random.Range(0, aryTemp.Count);
            ary[i] = aryTemp[temp];
            aryTemp.RemoveAt(temp);
        }
        return ary;
    }


    /// <summary>
    /// Static fields keep their values across scene loads until the app exits or code resets them.
    /// </summary>
    public static int[] levelCoin = new int[] { 25, 30, 10, 50, 15, 100, 20, 20, 5, 5, 10 };
    public static int curLevel = -1;
    public static string[] levelsComplete = new string[18];

    public static int curCoinCounter = 0;

    public static GameObject panel3;
    public static GameObject resize;
    public static GameObject[] Btns;

    public static Sprite[] panel3props;
    public static Rect[] pos = new Rect[4];
    public static int curMenu = 0;
    public static int[] jars = new int[6];
    public static bool[] isMenuStepComplete = new bool[4];
    public static bool isDoorOpened = false;
    public static bool isDoorOpened1 = false;
    public static int[] winnersOrder = new int[3];
   public static int[] charSprIds = new int[3];
    public static int[] popupImgSprIds = new int[2];


    /// <summary>
    /// Sprite bounds are in world units, so ratio turns them into UI size: bounds 2.56 by 1.28 at
    /// ratio 100 give 256 by 128.
    /// </summary>
    public static GameObject SetSprite(GameObject obj, Sprite spr, float ratio = 100) {
        float width = 0;
        float height = 0;
        obj.GetComponent<Image>().sprite = spr;
        width = (spr.bounds.size.x) * ratio;
        height = (spr.bounds.size.y) * ratio;
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return obj;
    }

    /// <summary>
    /// Forces width to 130 and derives height from the sprite's aspect ratio, floored. Bounds 2 by
    /// 1 give 260 by 130, ratio 2, so the result is 130 by 65.
    /// </summary>
    public static GameObject SetSpriteG(GameObject obj, Sprite spr, GameObject _panel3, GameObject _resize, GameObject[] _Btns) {
        float width = 0;
        float height = 0;
        obj.GetComponent<Image>().sprite = spr;
        width = (spr.bounds.size.x) * 130;
        height = (spr.bounds.size.y) * 130;
        float ratio1 = width / height;
        while (width > 130) {
            width -= 1;
        }
        width = 130;
        height = width / ratio1;
        height = Mathf.Floor(height);
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return obj;
    }
    /// <summary>
    /// Shrinks width by one unit and keeps the aspect ratio: 200 by 100 becomes 199 by floor(99.5)
    /// = 99.
    /// </summary>
    public static GameObject resizeButtons(GameObject obj,Rect rect) {
        float width = 0;
        float height = 0;
        width = rect.width;
        height = rect.height;
        float ratio1 = width / height;
        width -= 1;
        height = width / ratio1;
        height = Mathf.Floor(height);
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return obj;
    }
    /// <summary>
    /// pos sets both the spawn point and then the local position under parentObj. The object's name
    /// becomes itemID, which GenerateMoney sets to the note's value.
    /// </summary>
    public static GameObject CreateGameObject(GameObject obj, Sprite spr, Vector3 pos, Transform parentObj, int itemID = 0, float ratio = 100, int groupID = 0) {
        GameObject temp = Instantiate(obj, pos, Quaternion.identity);
        temp.transform.SetParent(parentObj);
        temp.transform.localPosition = pos;
        temp.transform.localScale = new Vector3(1, 1, 1);
        temp.name = itemID.ToString();
        temp.SetActive(true);
        // groupID is the note's denomination index, which MoneyManager matches to its slot.
        ObjManager objMngr = temp.GetComponent<ObjManager>();
        if (objMngr != null) objMngr.myGroup = groupID;
        return SetSprite(temp, spr, ratio);
    }

    /// <summary>
    /// Greedy change-making from the last entry of moneyVal backwards, so values are expected in
    /// ascending order with moneySprs matching them by index. With values {1, 5, 10, 20}, 35 yields
    /// notes of 20, 10 and 5; a remainder below the smallest value is dropped.
    /// </summary>
    public static GameObject[] GenerateMoney(int totalValue, GameObject runTimeObj, Sprite[] moneySprs, int[] moneyVal, Transform parentObj, float spriteRatio = 100) {
        List<GameObject> moneyObjs = new List<GameObject>();
        for (int i = moneyVal.Length - 1; i >= 0; i--) {
            if (totalValue <= 0)
                break;
            while (totalValue >= moneyVal[i]) {
                totalValue -= moneyVal[i];
                Vector3 temp = parentObj.transform.position;
                // These use the int overload of Random.Range, whose upper bound is exclusive, so
                // each offset is -1 or 0.
                float posX = Random.Range(-1, 1);
                float posY = Random.Range(-1, 1);
                temp = new Vector3(temp.x + posX, temp.y + posY, 0);
                moneyObjs.Add(CreateGameObject(runTimeObj, moneySprs[i], temp, parentObj, moneyVal[i], spriteRatio, i));
            }
        }
        return moneyObjs.ToArray();
    }
    /// <summary>
    /// Sums button heights and spreads the free panel height (minus a fixed 77) over Btns.Length +
    /// 1 gaps. If the buttons do not fit with at least 3 units per gap, each is shrunk by one unit
    /// and the check repeats, otherwise they are laid out. pos holds four Rects, so at most four
    /// buttons fit.
    /// </summary>
    public static void checkHeight() {
        float height = 0;
        for (int i = 0; i < Btns.Length; i++) {
            pos[i] = Btns[i].GetComponent<RectTransform>().rect;
            height += pos[i].height;
        }
        btnHeight = height;
        btnSpace = (panel3.GetComponent<RectTransform>().rect.height - 77 - btnHeight) / (Btns.Length + 1);
        float maxHeight = (panel3.GetComponent<RectTransform>().rect.height - 77 - ((Btns.Length + 1) * 3));
        if (height > maxHeight) {
            for (int i = 0; i < Btns.Length; i++) {
                resizeButtons(Btns[i], pos[i]);
            }
            checkHeight();
        } else {
            setPosition();
        }
    }

    public static float btnHeight;
    public static float btnSpace;
    /// <summary>
    /// Places the first button's top edge at y 0 and each next one below the previous with btnSpace
    /// between edges. The resize container is then shifted from parentStartY by half the unused
    /// height, centering the stack.
    /// </summary>
    public static void setPosition() {
        Btns[0].transform.localPosition = new Vector3(0, -(Btns[0].GetComponent<RectTransform>().rect.height / 2), 0);
        for (int i = 1; i < Btns.Length; i++) {
            float temp = (Btns[i - 1].GetComponent<RectTransform>().anchoredPosition.y - (((Btns[i - 1].GetComponent<RectTransform>().rect.height / 2) + btnSpace + (Btns[i].GetComponent<RectTransform>().rect.height / 2))));
            Btns[i].transform.localPosition = new Vector3(0, temp, 0);
        }
        float tempY = ((panel3.GetComponent<RectTransform>().rect.height - 77 - (btnHeight + ((btnSpace * (Btns.Length - 1))))) / 2);
        resize.transform.localPosition = new Vector3(0, (parentStartY - tempY), 0);


    }

    public static float parentStartY;
    public static bool isClaimed = false;
    public static Sprite[] shoeOrderSpr = new Sprite[5];
    public static Color[] shoeOrderColor = new Color[2];
    public static int[] curOrderID = new int[5];

    public static Color[] myColor = new Color[15];
    public static int curChar = 0;
    public static int designCount = 0;
    public static Vector3[] designPos = new Vector3[150];
    public static Sprite[] designSprite = new Sprite[150];

    public static int curCharId;

    public static Sprite[] ShoeObjSprs = new Sprite[6];
    public static Color[] shoeObjcolrs = new Color[6];

    public static bool isDonutReady;

    public static bool orderCreated;
    public static Vector3 designBigPos;
    public static Sprite designBigSprite;

    public static Sprite[] shoeOrderSpr1 = new Sprite[8];
    public static Color[] shoeOrderColor1 = new Color[2];
    public static int[] curOrderID1 = new int[7];

    public static Color[] myColor1 = new Color[8];
    public static int curChar1 = 0;
    public static Sprite[] ShoeObjSprs1 = new Sprite[8];
    public static Color[] shoeObjcolrs1 = new Color[7];

    public static bool orderCreated1;
    public static Vector3 designBigPos1;
    public static Sprite designBigSprite1;

    public static Sprite[] ShoePatternSpr = new Sprite[8];
    public static Sprite ShoemaskSpr;







    /// <summary>
    /// Plays the state only if layer 0 is not already in it, so repeated calls do not restart the
    /// animation.
    /// </summary>
    public static Animator EyeControl(Animator ac, string stateName) {
        if (ac.GetCurrentAnimatorStateInfo(0).IsName(stateName)) { 
        } else {
            ac.Play(stateName);
        }
        return ac;
    }



    /// <summary>
    /// Coins live in PlayerPrefs under CoinsCount, starting from 0 when absent.
    /// </summary>
    public static void AddCoins(int n) {
        int temp = PlayerPrefs.GetInt("CoinsCount", 0);
        temp += n;
        PlayerPrefs.SetInt("CoinsCount", temp);
    }

    /// <summary>
    /// No lower bound is applied, so the stored total can go below zero.
    /// </summary>
    public static void RemoveCoins(int n) {
        int temp = PlayerPrefs.GetInt("CoinsCount", 0);
        temp -= n;
        PlayerPrefs.SetInt("CoinsCount", temp);
    }

    /// <summary>
    /// Progress is an 18-character string of 0 and 1 flags in PlayerPrefs under Level. Stored
    /// characters are copied in, slot n is set to 1, and empty slots are written as 0: stored "101"
    /// with n 4 becomes "10101" followed by thirteen 0s.
    /// </summary>
    public static void UpdateLevels(int n) {
        string temp = string.Empty;
        temp = PlayerPrefs.GetString("Level");
        print(levelsComplete.Length);
        for (int i = 0; i < temp.Length; i++) {
            levelsComplete[i] = temp[i].ToString();
        }
        levelsComplete[n] = "1";
        temp = string.Empty;
        for (int i = 0; i < levelsComplete.Length; i++) {
            temp = temp + (levelsComplete[i] ?? "0");
        }
        PlayerPrefs.SetString("Level", temp);
        print("STR " + temp);
    }





}
