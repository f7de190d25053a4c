/*
 * Grants the rewards for store purchases and plays a coin animation for them. Shop buttons call
 * the buy methods here, which forward to the Purchaser component on the same GameObject.
 * Purchaser's callbacks then reach back through the static Instance into PurchaseCompleted,
 * PurchaseNonConsumableCompleted or PurchaseFailed. Those methods record coins and unlock flags in
 * PlayerPrefs and hide the matching buttons. dayCheck keeps a seven-day window, stored as a date
 * string, that controls removeAdsBtn and the GAME_NOADS flag.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using CompleteProject;
using UnityEngine.Purchasing;

public class PurchaseCoins : MonoBehaviour
{
    private Purchaser purchase;
    /// <summary>
    /// Assigned in Start. Purchaser uses it to deliver purchase results, so purchase callbacks need
    /// Start to have run first.
    /// </summary>
    public static PurchaseCoins Instance;
    public GameObject[] buyBtns;

    /// <summary>
    /// Indexed by the n that Purchaser passes, in its product order. For example, n = 2 adds 500
    /// coins. The same n selects buyBtns[n], so buyBtns needs an entry for every index used here.
    /// </summary>
    int[] coinsValue = new int[] { 100, 220, 500, 1500, 500 };

    int curPanel = 0;
    public UnityEngine.UI.Text[] info_txt;

    public UnityEngine.GameObject[] okBtn;
    public UnityEngine.GameObject[] yesBtn;
    public UnityEngine.GameObject[] noBtn;

    public GameObject removeAdsBtn;
    public GameObject removeAdsForeverBtn;

    public GameObject unlockall_btn;

    public GameObject CoinPrefab;
    public GameObject ClaimBtn;
    public GameObject billingbtn;

    public GameObject Boyshopbtn;

    void Start()
    {
        print("n length--jjjjjjjjjjjjjjjjjjjjjjjj----------->" + buyBtns.Length);
        Instance = this;
        purchase = this.gameObject.GetComponent<Purchaser>();
        // Runs before the GAME_NOADS check below because dayCheck may delete that key, and the
        // check should see the result.
        dayCheck();

        if (PlayerPrefs.GetInt("GAME_UNLOCK", 0) == 1)
        {
            unlockall_btn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("GAME_NOADS", 0) == 1)
        {
            removeAdsBtn.SetActive(false);
        }

        // Owning the special offer hides every other unlock button and writes GAME_NOADS again on
        // each start.
        if (PlayerPrefs.GetInt("SPECIAL_OFFER1", 0) == 1)
        {
            removeAdsBtn.SetActive(false);
            removeAdsForeverBtn.SetActive(false);
            unlockall_btn.SetActive(false);
            Boyshopbtn.SetActive(false);
            PlayerPrefs.SetInt("GAME_NOADS", 1);
        }
        if (PlayerPrefs.GetInt("BOY_SHOP", 0) == 1)
        {
            Boyshopbtn.SetActive(false);
            PlayerPrefs.SetInt("BOY_SHOP", 1);
        }
    }


    /// <summary>
    /// Takes a coin amount, not an index. For example, 300 calls Buy300Coins. Any amount not listed
    /// does nothing.
    /// </summary>
    public void buyCoins(int a)
    {
        if (a == 100)
        {
            purchase.Buy100Coins();
        }
        else if (a == 220)
        {
            purchase.Buy220Coins();
        }
        else if (a == 500)
        {
            purchase.Buy500Coins();
        }
        else if (a == 1500)
        {
            purchase.Buy1500Coins();
        }
        else if (a == 300)
        {
            purchase.Buy300Coins();
        }
    }
    public void buyNoAds()
    {
        purchase.BuyNoAds();
    }
    public void buySpecialOffer()
    {
        purchase.buySpecialOffer();
    }
    public void buyUnlockAll()
    {
        purchase.BuyUnlockAll();
    }

    /// <summary>
    /// Adds to the saved total. For example, a stored 40 coins with n = 1 becomes 40 + 220 = 260.
    /// </summary>
    public void PurchaseCompleted(int n)
    {
        int tempCoin = PlayerPrefs.GetInt("CoinsCount", 0);
        tempCoin = tempCoin + coinsValue[n];
        PlayerPrefs.SetInt("CoinsCount", tempCoin);

        UnityEngine.MonoBehaviour.print("n Valuse---->" + n);
        UnityEngine.MonoBehaviour.print("n length---->" + buyBtns.Length);
        UnityEngine.MonoBehaviour.print("n Valuse---->" + buyBtns[n]);

        // The coin animation starts from the button that matches the purchased pack.
        ClaimCoins(buyBtns[n]);
        if (n == 4)
        {
            PlayerPrefs.SetInt("SpecialOffer",1);
        }
    }

    public void PurchaseFailed()
    {
        UnityEngine.MonoBehaviour.print("Inside Purchase Manager : FAILED");
    }

    /// <summary>
    /// The index a follows Purchaser's order: 0 is no ads, 1 is unlock all, 2 is the special offer
    /// and 3 is the boy shop. Any other value changes nothing.
    /// </summary>
    public void PurchaseNonConsumableCompleted(int a)
    {
        print("1111111111111111111111111111111111111111111111111111111111111111111");
        if (a == 0)
        {
            PlayerPrefs.SetInt("GAME_NOADS", 1);
            removeAdsBtn.SetActive(false);
            UnityEngine.MonoBehaviour.print("Purchased - NO ADS Successfully");
            // Setting isClaimed before calling dayCheck makes it stamp the current time, which
            // starts a new seven-day window.
            CommonManager.isClaimed = true;
            dayCheck();

        }
        else if (a == 1)
        {
            PlayerPrefs.SetInt("GAME_UNLOCK", 1);
            // Unlock all also grants the boy shop, which is why Boyshopbtn is hidden below.
            PlayerPrefs.SetInt("BOY_SHOP", 1);
            PlayerPrefs.SetString("BoyDecor", "11111111111111");
            PlayerPrefs.SetString("GirlShoeDecor", "1111111111111");
            Boyshopbtn.SetActive(false);
            unlockall_btn.SetActive(false);
            UnityEngine.MonoBehaviour.print("Purchased - UNLOCK ALL Successfully");
        }
        else if (a == 2)
        {
            PlayerPrefs.SetInt("SPECIAL_OFFER1", 1);
            PlayerPrefs.SetString("BoyDecor", "11111111111111");
            PlayerPrefs.SetString("GirlShoeDecor", "1111111111111");
            unlockall_btn.SetActive(false);
            Boyshopbtn.SetActive(false);
            removeAdsBtn.SetActive(false);
            removeAdsForeverBtn.SetActive(false);
            PlayerPrefs.SetInt("GAME_NOADS", 1);
            PlayerPrefs.SetInt("GAME_UNLOCK", 1);
            PlayerPrefs.SetInt("BOY_SHOP", 1);

        }
        else if (a == 3)
        {
            PlayerPrefs.SetInt("BOY_SHOP", 1);
            Boyshopbtn.SetActive(false);
            UnityEngine.MonoBehaviour.print("Purchased - UNLOCK ALL Successfully");
        }
    }
    /// <summary>
    /// The claim time is saved with Convert.ToString and read back with Convert.ToDateTime, both of
    /// which use the current culture's date format. A stamp three days old keeps removeAdsBtn
    /// hidden. A missing stamp, or one at least seven days old, shows the button and deletes
    /// GAME_NOADS.
    /// </summary>
    public void dayCheck()
    {
        if (CommonManager.isClaimed)
        {
            System.DateTime toDate = System.DateTime.Now;
            CommonManager.isClaimed = false;

            string nowDate = System.Convert.ToString(toDate);
            PlayerPrefs.SetString("7DAYSCHECK", nowDate);
            removeAdsBtn.SetActive(false);
        }
        string tempStrDate = PlayerPrefs.GetString("7DAYSCHECK");
        // GetString returns an empty string when the key is absent, so a length of zero means no
        // claim was ever recorded.
        if (tempStrDate.Length > 0)
        {
            System.DateTime claimDate = System.Convert.ToDateTime(tempStrDate);
            System.TimeSpan difference = System.DateTime.Now.Subtract(claimDate);
            // Days counts whole days only, so a gap of 6 days and 23 hours still keeps the button
            // hidden.
            if (difference.Days >= 7)
            {
                removeAdsBtn.SetActive(true);
                PlayerPrefs.DeleteKey("GAME_NOADS");
            }
            else
            {
                removeAdsBtn.SetActive(false);
            }
        }
        else
        {
            removeAdsBtn.SetActive(true);
            PlayerPrefs.DeleteKey("GAME_NOADS");
        }
    }
    GameObject parentObj;
    /// <summary>
    /// Creates a temporary parent under this object and spawns coin copies around obj. Each copy is
    /// offset by up to ±0.5 in x and ±0.2 in y, scaled between 0.3 and 0.6, and given a random time
    /// between 0.3 and 1.
    /// </summary>
    public void ClaimCoins(GameObject obj)
    {
        parentObj = new GameObject("Parent");
        parentObj.transform.SetParent(this.transform);
        parentObj.SetScale(1f);
        parentObj.SetPosition(Vector3.zero);
        // The loop bound is drawn again on every pass. Each draw falls between 10 and 14 because
        // the integer Range excludes its maximum.
        for (int i = 0; i < UnityEngine.Random.Range(10, 15); i++)
        {
            
            GameObject go = Instantiate(CoinPrefab);
            go.transform.SetParent(parentObj.transform);
            Vector3 pos = obj.GetPosition();
            pos.x += UnityEngine.Random.Range(-0.5f, 0.5f);
            pos.y += UnityEngine.Random.Range(-0.2f, 0.2f);
            go.SetPosition(pos);
            float scale = UnityEngine.Random.Range(0.3f, 0.6f);

            go.SetScale(scale);

            go.SetActive(true);
            go.name = "Coins";
            float time = UnityEngine.Random.Range(0.3f, 1f);
            go.moveTo(go,CoinPrefab,time );

            go.scaleTo(CoinPrefab.transform.localScale.x, CoinPrefab.transform.localScale.y, 0.4f,time);
        }
        // Destroying the parent after one second removes every spawned coin with it.
        Invoke("DestroyParent", 1f);
    }
    void DestroyParent()
    {
        print("Destroy obj");
        Destroy(parentObj);
    }
    /// <summary>
    /// Adds a fixed 20 coins and animates them from ClaimBtn.
    /// </summary>
    public void Claim20CoinsOnVideo()
    {
        int tempCoin = PlayerPrefs.GetInt("CoinsCount", 0);
        tempCoin = tempCoin + 20;
        PlayerPrefs.SetInt("CoinsCount", tempCoin);
        ClaimCoins(ClaimBtn);
    }
    /// <summary>
    /// Adds whatever amount the caller passes and animates it from billingbtn.
    /// </summary>
    public void BillingCoins(int coin)
    {
        int tempCoin = PlayerPrefs.GetInt("CoinsCount", 0);
        tempCoin = tempCoin + coin;
        PlayerPrefs.SetInt("CoinsCount", tempCoin);
        ClaimCoins(billingbtn);
    }
}
