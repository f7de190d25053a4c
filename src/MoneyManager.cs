/*
 * Builds the currency pieces at Start from the saved Money value and counts them, then lets the
 * player drag each piece onto the slot of its group. HitTest locks a piece that lands within 1
 * unit of moneyies[myGroup], emits particles there and decrements the count. When the count
 * reaches zero, the next button is shown and the finish sound plays. A piece that misses goes back
 * to the local position its ObjManager recorded at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MoneyManager : MonoBehaviour {

	public Camera myCamera;
	public SettingsManager settingsMngr;
	public GameObject moneyObj;
	public GameObject[] moneyies;
	public Sprite[] moeneySprs;
	public GameObject nextBtn,flowerP;
	public Transform parentObj;
	public ParticleSystem partcle;
	public Text barTxt;
	public int[] rsVals;

    public string levelMode;
	// Use this for initialization
	void Start () {

        SetModelSprites();
        GenerateCorrency();

	}
	
	// Update is called once per frame
	void Update () {

	}

	void SetModelSprites()
	{
        if (levelMode == "Throw")
        {
        }

    }

    void SetSprites(Image[] imgs)
    {
        for (int i = 0; i < imgs.Length; i++) 
        {
        }
    }

	public void Check()
	{
		print ("ClickCheck");
        SceneManager.GetSceneByName(string.Empty);
	}

	public void OnDrag(GameObject obj)
	{
    
		// The z of 100 sets how far from the camera the pointer is projected into world space.
		obj.transform.position = myCamera.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100f));
		obj.transform.SetAsLastSibling ();
    }
	ObjManager objMngr;

	int coinCount;

	public void HitTest(GameObject obj)
	{


		float dist = 0;

		objMngr = obj.GetComponent<ObjManager> ();

		dist = Vector3.Distance (moneyies [objMngr.myGroup].transform.position, obj.transform.position);

		if (dist < 1f) {
			obj.transform.position = moneyies [objMngr.myGroup].transform.position;
			obj.GetComponent<CanvasGroup> ().interactable = false;
			obj.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			partcle.gameObject.transform.position = obj.transform.position;
			partcle.Emit (30);
			coinCount--;

			if (coinCount == 0) {
				print ("Finished");
				nextBtn.SetActive (true);
				settingsMngr.LevelFinishSnd ();
			}
		}
		else
		{
			obj.transform.localPosition = objMngr.myStartPos;
		}

	}

	void GenerateCorrency()
	{
		// 87 is used when no Money value is saved; coinCount is the number of objects
		// GenerateMoney returns.
		coinCount = CommonManager.GenerateMoney (PlayerPrefs.GetInt("Money", 87), moneyObj, moeneySprs, rsVals, parentObj, 100).Length;
	}
	public void nextLevel()
	{

	}

}
