using UnityEngine;
using UnityEngine.UI;
public class ObjManager : MonoBehaviour {


    public GameObject obj,btn;
    public Image myImg;
    public Animator myAC;
    public ParticleSystem myParticle; 
    public int myID,myGroup; 
    public Vector3 myStartPos;

    public bool isDragable;

    
    public GameObject[] myParts;


    // Use this for initialization
    void Start () {

        // The position is captured in local space at Start, and MoneyManager resets misdropped
        // items to it.
        myStartPos = transform.localPosition;

	}
	
	// Update is called once per frame
	void Update () {

	}
}
