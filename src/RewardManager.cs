/*
 * Locks a set of draggable reward objects behind rewarded video ads and saves which ones have been
 * unlocked. Start builds one button per reward from the RewardBtnD template and saves a default
 * string of one '0' per reward. checkReward reads the string stored under rewardName, where a '1'
 * at position i unlocks reward i and hides its button. rewardAdClick remembers the pressed button
 * and closeAndPlayAd shows the ad. When the mediation handler reports a reward, onVideoComplete
 * unlocks that object and writes the string back.
 */
using UnityEngine;

public class RewardManager : MonoBehaviour {

	public GameObject[] rewardBtns,rewardObjs;
    public GameObject curRewardBtn,adPop1,adPop2,RewardBtnD;
    public ParticleSystem rewardPart;
    public string rewardName, rewardDefault;
    public string[] levelsComplete;
    int rewardLength,curRewardId,sInd;
    bool isAvailable;
    public bool isTesting,resetAll,rewardOnStart,alignWithObj;
    public Rect BtnOffset;
    void Start () {
        rewardLength = rewardObjs.Length;
        // rewardBtns is rebuilt here, so its length always matches rewardObjs.
        rewardBtns = new GameObject[rewardLength];

         for (int i = 0; i < rewardLength; i++)
        {
           GameObject o = CommonManager.CreateGameObject (RewardBtnD, RewardBtnD.GetSprite (), RewardBtnD.GetPosition (), this.transform,0,100);
            rewardBtns[i] = o;
        }


        rewardDefault = string.Empty;
        
        for (int i = 0; i < rewardLength; i++)
        {
            rewardDefault +="0" ;
            // rewardAdClick splits off the "-index" suffix to find the reward.
            rewardBtns[i].name = "RewardBtn-"+i;

            if (alignWithObj) {
            rewardBtns [i].transform.SetParent (rewardObjs [i].transform.parent);
            rewardBtns [i].SetPosition (rewardObjs [i]);
            Vector3 v = rewardBtns [i].GetPosition ();
            // BtnOffset's x and y shift each button away from its reward object's position.
            rewardBtns [i].SetPosition (v.x + BtnOffset.x, v.y + BtnOffset.y, v.z);
            }

        }

        levelsComplete = new string[rewardLength];

        // resetAll wipes every PlayerPrefs key, not only this reward string.
        if (resetAll)
        {
            PlayerPrefs.DeleteAll();

        }

        if (isTesting)
        {
            isAvailable = true;
        }

        
        // A missing key reads as empty, so the first run saves all rewards locked; with three
        // rewards that is "000".
        if (PlayerPrefs.GetString(rewardName)== string.Empty)
        {
            PlayerPrefs.SetString(rewardName,rewardDefault);
        }

        if (rewardOnStart) {
            checkReward ();
        }

        RewardBtnD.SetActive (false);
    }

    void checkReward()
    {
        // A string saved before rewards were added is read with the new ones locked.
        string s = PlayerPrefs.GetString(rewardName).PadRight(levelsComplete.Length, '0');
        if (isTesting)
        {
            print("Start Check: " + s);
        }
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            // Position i of the saved string becomes the state of reward i.
            levelsComplete[i] = s[i].ToString();
        }

        for (int i = 0; i < levelsComplete.Length; i++)
        {
            if (levelsComplete[i] == "1")
            {
                rewardBtns[i].SetActive(false);
                rewardObjs[i].EnableDrag(true);
            }
            else
            {
                rewardBtns[i].SetActive(true);
                rewardObjs[i].EnableDrag(false);

            }
        }
    }
    public void rewardAdClick(GameObject rew)
    {
        // isAvailable is set after an ad has loaded, or in testing; otherwise the second popup is
        // shown.
        if (isAvailable)
        {
            adPop1.SetActive(true);
            string[] s = rew.name.Split('-');
            curRewardId = int.Parse(s[1]);
            curRewardBtn = rew;
        }
        else
        {
            adPop2.SetActive(true);
        }
    }

    public void closeAndPlayAd()
    {
        adPop1.SetActive(false);
        if (isTesting)
        {
        }
        else{
            ShowRewardedAd();
        }

    }

    public void videoAvailable(string tag)
    {
        isAvailable = true;
    }


    public void onVideoComplete(System.EventArgs tag)
    {

        // curRewardBtn and curRewardId come from the last rewardAdClick.
        curRewardBtn.VisibleObj(false);
        rewardPart.gameObject.SetPosition (curRewardBtn);
        rewardPart.Play();
        rewardObjs[curRewardId].EnableDrag(true);
        levelsComplete[curRewardId] = "1";


        string s = string.Empty;
        // Rewards not read at start keep their saved state.
        string saved = PlayerPrefs.GetString(rewardName).PadRight(levelsComplete.Length, '0');
        for (int i = 0; i < levelsComplete.Length; i++)
        {
            // Example: saved "100", checkReward never run, reward 2 won: levelsComplete is
            // {null,null,"1"}, which gives "101".
            s += levelsComplete[i] ?? saved[i].ToString();
        }

        PlayerPrefs.SetString(rewardName, s);
        if (isTesting) {

            print("End Check: " + s);
        }
        // Availability stays cleared until the next load event; the OnDisable and OnEnable pair
        // removes the handlers, then requests a new video and adds them back.
        isAvailable = false;
        OnDisable ();
        OnEnable ();
    }



    void OnEnable()
    {
		if (CG_MediationHandler.Instance != null)
		{
			CG_MediationHandler.Instance.RequestRewardBasedVideo ();
			// Each OnEnable adds these handlers again, so OnDisable must run before the next
			// OnEnable or every event is handled twice.
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded += RewardedVideoAdResultComplete;
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdClosed += RewardedVideoAdResultIncomplete;
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdLoaded += RewardedVideoAdAvailable;
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad += RewardedVideoAdFetchFailed;
			// A load failure goes to both the fetch-failed handler and the show-failed handler.
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad += RewardedVideoAdShowFailed;
		}
    }

    void OnDisable()
    {
		if (CG_MediationHandler.Instance != null) {

			CG_MediationHandler.Instance.rewardBasedVideo.OnAdRewarded -= RewardedVideoAdResultComplete;
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdClosed -= RewardedVideoAdResultIncomplete;
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdLoaded -= RewardedVideoAdAvailable;
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad -= RewardedVideoAdFetchFailed;
			CG_MediationHandler.Instance.rewardBasedVideo.OnAdFailedToLoad -= RewardedVideoAdShowFailed;
			

		}
    }
    #region CGHandler

    public void ShowRewardedAd()
    {
        Debug.Log("RewardAd - ShowRewardedAd - Begin");
        if (CG_MediationHandler.Instance == null)
        {
            Debug.Log("RewardAd - ShowRewardedAd - HeyzapHandler Instance = null");
            return;
        }

        Debug.Log("RewardAd - ShowRewardedAd - End");
        CG_MediationHandler.Instance.ShowRewardBasedVideo();
    }

    /// <summary>
    /// The rewarded event lands here and unlocks the pending reward.
    /// </summary>
    void RewardedVideoAdResultComplete(object n,System.EventArgs adTag)
	{
		Debug.Log("RewardAd - RewardedVideoAdResultComplete - adTag " + adTag);
        onVideoComplete(adTag);
	}

	void RewardedVideoAdResultIncomplete(object n,System.EventArgs adTag)
	{
		Debug.Log("RewardAd - RewardedVideoAdResultIncomplete - adTag " + adTag);
	}

	void RewardedVideoAdAvailable(object n,System.EventArgs adTag)
	{
		Debug.Log("RewardAd - RewardedVideoAdAvailable - adTag ");
        isAvailable = true;
	}

	void RewardedVideoAdFetchFailed(object n,System.EventArgs adTag)
	{
		Debug.Log("RewardAd - RewardedVideoAdFetchFailed - adTag " + adTag);
        isAvailable = false;
        OnEnable ();
        OnDisable ();
	}

	void RewardedVideoAdShowFailed(object n,System.EventArgs adTag)
	{
		Debug.Log("RewardAd - RewardedVideoAdShowFailed - adTag " + adTag);
	}

    #endregion

}
