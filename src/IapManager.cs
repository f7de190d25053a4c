/*
 * Opens the Adpopups entry at the given index and keeps that index in SpecialId.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IapManager : MonoBehaviour {

	
	public GameObject[] Adpopups;
    public int SpecialId;

	void Start () {
		
	}

	public void PopUPBtn(int i)
	{
		SpecialId = i;
		Adpopups [i].SetActive (true); 

		Adpopups [i].popUp (0f,1f,1f);
	}

}
