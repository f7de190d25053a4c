/*
 * Runs a checkout mini-game in three drag steps. Start shows the shoe sprites and picks a random
 * price, and cash is spawned two seconds later. Each note dropped near the machine counts down
 * coinCount; when the count reaches zero, the printer and bag appear. Dropping the sticker on the
 * bag enables bag dragging, and dropping the bag near Girl calls EndLevel. The three drag
 * sequences share the Pos field, which holds the start point that a missed drop snaps back to.
 */
using UnityEngine;
using UnityEngine.UI;

public class BillingManager1 : MonoBehaviour
{
	SettingsManager settingMngr;

	public GameObject BG, Girl;
	public GameObject startPos, endPos;
	public GameObject hand;
	public Sprite[] bgSpr;
	public GameObject[] chars;
	public GameObject cashPos;
	public GameObject curObj;
	public GameObject machine;
	public GameObject printer;
	public GameObject bag1;
	public GameObject bag2;
	public GameObject sticker1;
	public GameObject nextBtn,G1,G2;
	public GameObject AD, moreBtn;
	public GameObject cash,sticker2,mask;
	public GameObject dummy;

	public Sprite[] cashSp, bagSp;
	public ParticleSystem StarParticle, Flower;
	public int[] rsVals;
	public Text totalPriceTxt,totalItemTxt, curItemText, printTxt1, printTxt2;
	int totalPrice,coinCount;
	Vector3 Pos;
	public GameObject[] shoeObjs;
	public GameObject DesignBig;
	public GameObject DesignParent;

	public GameObject RunObj;


	void Start ()
	{
		settingMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();

		setShoe ();

		// Random.Range with int arguments excludes the upper bound, so the price is 50 to 119.
		totalPrice = Random.Range (50, 120);
		totalPriceTxt.text = "$ " + totalPrice;
		// Invoke looks the method up by its string name, so renaming GenerateCorrency silently
		// stops the cash from appearing.
		Invoke ("GenerateCorrency", 2);
		Girl.moveTo (Girl, startPos, 2f);

		chars [CommonManager.curChar1].SetActive (true);

	}

	void setShoe()
	{
		for (int i = 0; i < CommonManager.ShoeObjSprs1.Length; i++) 
		{
			print ("Common_sprites---->>>" + CommonManager.ShoeObjSprs1[i]);
			if (CommonManager.ShoeObjSprs1[i] != null) 
			{
				if (i == 4 ) 
				{
					shoeObjs [i].SetSprite (CommonManager.ShoeObjSprs1[i], 100, true);
				}
				else
					shoeObjs [i].SetSprite (CommonManager.ShoeObjSprs1[i], 100, true);
				print ("Common_sprites---->>>" + CommonManager.ShoeObjSprs1[i]);
			}
		}
		// The mask sprite is applied only when the first shoe slot has a sprite.
		if (CommonManager.ShoeObjSprs1[0] != null)
		{
			shoeObjs[5].SetSprite(CommonManager.ShoemaskSpr, 100, true);
		}
		// Colour entries 0 and 1 go to shoe objects 0 and 2 respectively.
		shoeObjs [0].GetComponent<Image> ().color =CommonManager.shoeObjcolrs1[0];
		shoeObjs [2].GetComponent<Image> ().color = CommonManager.shoeObjcolrs1[1];
	

	}


	void GenerateCorrency()
	{
		// Only the number of generated cash objects is kept; DropCash decrements it on each
		// successful drop.
		coinCount = CommonManager.GenerateMoney (totalPrice, cash, cashSp, rsVals, cashPos.transform, 100).Length;
		hand.arrowhandAnim (cashPos, machine, 1.5f);
	}


	#region Cash Drag
	public void cashBeginDrag(GameObject obj)
	{
		hand.HideHand ();
		curObj = obj;
		// Pos is shared with the sticker and bag drags; a drop that misses the machine restores
		// the note to this point.
		Pos = curObj.GetPosition ();
	}

	public void CashOnDrag()
	{
		curObj.getMousePosition ();
		curObj.transform.SetAsLastSibling ();
	}
	public void DropCash()
	{
		float dist = 0.0f;
		dist = curObj.getDistance (machine);
		if (dist < 3.0f) {
			curObj.SetActive (false);
			StarParticle.transform.position = curObj.GetPosition ();
			StarParticle.Play ();
			coinCount--;
			settingMngr.RevealSnd ();
			// For example, with three notes generated, the third accepted drop brings the count to
			// 0 and starts the bagging step.
			if (coinCount == 0)
			{
				printer.SetActive (true);
				hand.arrowhandAnim (sticker1, bag1, 1.5f);
				bag1.popUp (0, 1, 1);
				bag1.SetActive (true);
				settingMngr.PlayAtOnce (0);

			}
		} else {
			curObj.SetPosition (Pos);
		}
	}
	#endregion

	void EndLevel()
	{
		settingMngr.LevelFinishSnd ();
		Girl.moveTo (startPos, endPos, 3);
		nextBtn.SetActive (true);
		if(AD != null)
			AD.SetActive (true);
		if(moreBtn != null)
			moreBtn.SetActive (true);

	}

	#region Sticker OnDrag Part
	public void beginDragSticker()
	{
		hand.HideHand ();
		Pos = sticker1.GetPosition ();
	}
	public void onDragSticker()
	{
		sticker1.getMousePosition ();
	}
	public void endDragSticker()
	{
		float dist = sticker1.getDistance (bag1);
		if (dist < 4) 
		{
			sticker1.SetActive (false);
			sticker2.SetActive (true);
			settingMngr.PlayAtOnce (1);
			hand.arrowhandAnim (bag1, Girl, 1.5f);
			// The bag only becomes draggable once the sticker has been applied.
			bag1.EnableDrag (true);
		} 
		else
			sticker1.SetPosition (Pos);
	}

	#endregion

	#region OnDrag Part

	public void beginDragBag()
	{
		hand.HideHand ();
		Pos = bag1.GetPosition ();
	}
	public void onDragBag()
	{
		bag1.getMousePosition ();
	}
	public void endDragBag()
	{
		// The bag is accepted within distance 6 of Girl; otherwise it returns to where its drag
		// began.
		float dist = Girl.getDistance (bag1);
		if (dist < 6) 
		{
			EndLevel ();
			bag1.SetActive (false);
			settingMngr.RevealSnd ();
		} 
		else
			bag1.SetPosition (Pos);
	}
	#endregion

}
