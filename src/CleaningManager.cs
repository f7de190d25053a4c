/*
 * Runs a two-phase mini-game: first the player drags items onto matching targets, then uses
 * cleaning tools one at a time in a configured order. Start names every drag object and target so
 * later handlers can read group and index back from the name; InitGame then enables dragging or
 * skips straight to cleaning. Drag handlers count successful drops until all are placed, which
 * fires onCompleteDragItem and, if proceedToClean is set, starts cleaning. During cleaning, curBtn
 * walks through cleaningOrder, rub marks which tool is live, and onDrag fades dirt sprites and
 * fills the progress bar until ProgressEndCheck ends the step and enables the next one or fires
 * onCompleteCleaning.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Events;

public class CleaningManager : MonoBehaviour {

    /// <summary>
    /// Cleaning tools, indexed by tool id; startCleaningProcess renames each to its index so
    /// BeginClean can recover the id with int.Parse.
    /// </summary>
    public GameObject[] CleanObjects;
    /// <summary>
    /// Optional per-tool hit areas used for distance checks; a null entry makes BeginClean fall
    /// back to the dragged tool itself.
    /// </summary>
    public GameObject[] CleanHit;
    public GameObject[] DragObjects;
    public GameObject[] DragHit;
    public GameObject[] DragEndObjs;
    public GameObject[] Arrows;
    public GameObject[] CleanPopup; 
    public GameObject[] cleanIconBtn;
    public GameObject[] drops;
    public GameObject[] dust1;
    public GameObject loader;
    public GameObject bar;
    public GameObject handArrow;
    public GameObject dragItemPopup;
    public GameObject cleanObjPanel;
    public GameObject statue;
    public GameObject statueP;
    public GameObject arrow;
    public GameObject curObj;
    public GameObject curarrow;
    public GameObject curHit;
    public Animator scissorAC;
   
    /// <summary>
    /// One digit per DragHit entry, each giving how many DragObjects belong to that target's group,
    /// in array order.
    /// </summary>
    public string  dragItemsSeperator;  
    public int showerMode;
    public float dist;
    private Vector3 Pos;
    private float[] time;
    public ParticleSystem StarParticle;
    public ParticleSystem[] CleanParticle;
    
    private float scaleVal;
    public float DragHitValue = 1f;
    public float CleanHitValue = 2f;
    public float fadeSpeed = 0.005f;
    public bool isDragObjAtStart = true;
    public bool isSelfStart = true;
    public bool proceedToClean = true;

    public Text DragCountTxt;

    private bool isActive;
    public bool[] rub;
    public bool isEyeMode;
    public bool isPopupAvailable;
    public bool TestingMode;
    public bool isIconClean;
    
    public UnityEvent onCompleteDragItem;
    public UnityEvent onCompleteCleaning;
    
    /// <summary>
    /// Digit string of tool ids, one per step; a single character per step limits ids to 0 to 9.
    /// </summary>
    public string cleaningOrder;
    public int curID;
    public int curItem;
    public int dragCount;
    public int curDragID;
    /// <summary>
    /// Position in cleaningOrder of the next step to enable; it is incremented as each step is
    /// enabled, not when it finishes.
    /// </summary>
    public int curBtn;
    public int curEndID;
    public int[] tempArr;
    public int[] tempArr2;

    /// <summary>
    /// Group counter used only while Start names the drag objects; it is left holding the last
    /// group's number afterwards.
    /// </summary>
    public int curStep;
    public int prevStep;
    private SettingsManager settingMngr;
    // Use this for initialization
    void Start () {
        // A GameObject named SettingPanel with a SettingsManager must exist when Start runs, since
        // every sound call goes through settingMngr.
        settingMngr = GameObject.Find("SettingPanel").GetComponent<SettingsManager>();
		for (int i = 0; i < DragObjects.Length; i++) {
            checkCanvasGroup(DragObjects[i]);
            DragObjects[i].EnableDrag(false);
        }

        if (cleanObjPanel != null) {
            cleanObjPanel.SetActive(false);
        } else {
            Log("Cleaning Object Panel not set");
        }

        for (int i = 0; i < CleanObjects.Length; i++) {
            checkCanvasGroup(CleanObjects[i]);
            CleanObjects[i].EnableDrag(false);
            CleanObjects[i].SetActive(false); 
        }
        for (int i = 0; i < DragEndObjs.Length; i++) {
            DragEndObjs[i].SetActive(false);
        }
        for (int i = 0; i < CleanPopup.Length; i++) {
            CleanPopup[i].SetActive(false);
        }

        

        
        // tempArr holds the per-group counts parsed from dragItemsSeperator, so that string needs
        // at least DragHit.Length digit characters.
        tempArr = new int[DragHit.Length];
        for (int i = 0; i < tempArr.Length; i++) {
            tempArr[i] = int.Parse(dragItemsSeperator[i].ToString());
            
        }
        
        // Each drag object is named DragObjects-group-index, with prevStep as the running total of
        // earlier groups. Example with "21": objects 0 and 1 satisfy i < 2 and get group 0; object
        // 2 fails that test, bumps curStep and becomes DragObjects-1-2.
        for (int i = 0; i < DragObjects.Length; i++) {
            if (curStep-1 >= 0) {
                prevStep = 0;
                for (int j = 0; j < curStep; j++) {
                    prevStep += tempArr[j];
                }
            }
            if (i < tempArr[curStep] +prevStep) {
                DragObjects[i].name = "DragObjects-" + curStep + "-" + i; 
            }else {
                curStep++;
                DragObjects[i].name = "DragObjects-" + curStep + "-" + i;
            }
        }
        
        for (int i = 0; i < DragHit.Length; i++) {
            
            // A target's name is its index, which EndDragItems compares with the group parsed from
            // a drag object's name.
            DragHit[i].name = i.ToString();
        }
        if (isSelfStart) {
            InitGame();
        }
	}
    /// <summary>
    /// Either opens the drag phase (optional popup, drag enabled on every drag object, a hand hint)
    /// or, when isDragObjAtStart is false, goes straight to cleaning.
    /// </summary>
    void InitGame() {
        
        if (isDragObjAtStart) {
            Log("DRAG AND DROP STARTED");
            if (isPopupAvailable) {
                if (dragItemPopup != null) {
                    dragItemPopup.SetActive(true);
                } else {
                    Log("Drag Item Popup Not Set");
                }
            }
            if (DragObjects.Length > 0) {

                for (int i = 0; i < DragObjects.Length; i++) {
                    DragObjects[i].EnableDrag(true);
                }
            } else {
                Log("Drag Objects Not Set");
            }

            if (handArrow != null) {
                if (DragObjects[0] != null) {
                    // The hint animates from the first drag object to the first end object, so
                    // both arrays must have an element 0 here.
                    handArrow.arrowhandAnim(DragObjects[0], DragEndObjs[0], 1.5f);
                } else {
                    Log("Drag Objects Not Set");
                }
            } else {
                Log("Arrow Hand Item Not Set");
            }

        } else {
            startCleaningProcess();
        }
    }


    /// <summary>
    /// Reads group and index back from the name Start gave the object and remembers its start
    /// position so EndDragItems can put it back.
    /// </summary>
    public void beginDragItems(GameObject obj) {
        handArrow.HideHand();
        if (DragObjects.Length > 0) {
            curObj = obj;
            string[] tempArray = curObj.name.Split('-');
            curDragID = int.Parse(tempArray[1]);
            curEndID = int.Parse(tempArray[2]);
            Pos = curObj.GetPosition();
        } else {
            Log("Drag Object Not Set");
        }
    }
    public void onDragItems() {
        if (DragObjects.Length > 0) {
            curObj.getMousePosition();
        }
    }

    /// <summary>
    /// Tests the dropped object against each target and accepts the first whose name equals its
    /// group and that lies closer than 2 units.
    /// </summary>
    public void EndDragItems() {
        if (DragHit.Length > 0) {
            for (int i = 0; i < DragHit.Length; i++) {
                float dist = curObj.getDistance(DragHit[i]);
                print(dist);
                if (dist < 2f && curDragID == int.Parse(DragHit[i].name)) {
                    if(StarParticle != null) {
                        StarParticle.gameObject.SetPosition(curObj);
                        StarParticle.Play();
                        settingMngr.RevealSnd();
                    } else {
                        Log("Star Particle Not Set");
                    }
                    
                    // An accepted object is hidden and replaced by the end object at its own
                    // index, curEndID.
                    curObj.SetActive(false);
                    if (DragEndObjs.Length > i) {
                        DragEndObjs[curEndID].SetActive(true);
                    } else {
                        Log("Drag End Item Not Set");
                    }
                    dragCount++;
                    DragCountTxt.text = dragCount + " / " + DragObjects.Length;
                    break;
                }
            }
            // Runs after every drop, matched or not; it only acts once dragCount reaches the
            // number of drag objects.
            checkDragItemEnd();
        } else {
            Log("Drag Hit Object Not Set");
        }
        if (DragObjects.Length > 0) {
            // Sends the object back to where the drag began; after a match it is already hidden,
            // so this only matters for misses.
            curObj.SetPosition(Pos);
        }
    }
    void checkDragItemEnd()
    {
        if (DragObjects.Length > 0 && dragCount >= DragObjects.Length) {
            Log("DRAG AND DROP FINISHED");
            // GetPersistentEventCount counts only listeners set in the Inspector, so listeners
            // added in code alone do not make the event fire.
            if (onCompleteDragItem.GetPersistentEventCount() > 0) {
                onCompleteDragItem.Invoke();
            }
            if (proceedToClean) {
                startCleaningProcess();
            }
        }
    }
    /// <summary>
    /// Prepares the cleaning phase and enables its first step, either as an icon button
    /// (isIconClean) or directly as a tool.
    /// </summary>
    public void startCleaningProcess() {
        Log("CLEANING PROCESS STARTED");
        for (int i = 0; i < cleanIconBtn.Length; i++) {
            checkCanvasGroup(cleanIconBtn[i]);
        }
        for (int i = 0; i < CleanObjects.Length; i++) {
            // Naming each tool by its index lets BeginClean turn the dragged object back into an
            // id.
            CleanObjects[i].name = i.ToString();
        }

        if (cleaningOrder.Length > 0) {
            // Example: cleaningOrder "10" gives tempArr2 {1, 0}, so tool 1 is enabled first and
            // tool 0 second.
            tempArr2 = new int[cleaningOrder.Length];
            for (int i = 0; i < cleaningOrder.Length; i++) {
                tempArr2[i] = int.Parse(cleaningOrder[i].ToString());
            }
            // rub is indexed by object id, so it has one flag per CleanObjects entry.
            rub = new bool[CleanObjects.Length];
            curID = tempArr2[curBtn];
        }

        if (isIconClean) {
            EnableBtn();

            cleanObjPanel.SetActive(true);
        } else {
          print(tempArr2[curBtn]);
            EnableObj(tempArr2[curBtn]);
            curBtn++;
        }
    }

    /// <summary>
    /// Disables drag on every icon button, enables only the one for the current step's tool id,
    /// then advances curBtn.
    /// </summary>
    void EnableBtn() {
        int temp = tempArr2[curBtn];
        for (int i = 0; i < cleanIconBtn.Length; i++) {
            cleanIconBtn[i].EnableDrag(false);
        }
        cleanIconBtn[temp].EnableDrag(true);
        curBtn++;
    }

    /// <summary>
    /// Shows tool n and makes it draggable, with its popup when popups are in use; setting rub[n]
    /// is what lets onDrag act for this tool.
    /// </summary>
    public void EnableObj(int n) {
        CleanObjects[n].SetActive(true);
        CleanObjects[n].EnableDrag(true);
        settingMngr.BtnClickSnd();
        
        if (isPopupAvailable) {
            if (CleanPopup.Length > 0) {
                if (CleanPopup[n] != null) {
                    CleanPopup[n].SetActive(true);
                } else {
                    Log("Clean Popup Not Set");
                }
            } else {
                Log("Clean Popup Not Set");
            }
        }
        rub[n] = true;
    }
    

   

    /// <summary>
    /// Called when a tool drag begins: takes the id from the tool's name, stores its start
    /// position, shows the loader and starts sound 4 + id.
    /// </summary>
    public void BeginClean(GameObject obj) {
        handArrow.HideHand();
        curID = int.Parse(obj.name);
        curObj = obj;
        Pos = curObj.transform.position;
        if (loader != null) {
            loader.SetActive(true);
        } else {
            Log("Progress Loader Not Set");
        }
        setSounds(curID);
        if (CleanHit[curID] != null) {
            curHit = CleanHit[curID];
        } else {
            curHit = curObj;
        }
    }


    /// <summary>
    /// Does nothing unless the grabbed tool is enabled in rub. Tool 0 in showerMode 0 works on
    /// dust1 within 1.5 units and tool 1 on drops within 0.5 units; each touched sprite still
    /// visible loses 0.02 alpha per call.
    /// </summary>
    public void onDrag() {
        if (rub[curID]) {
            curObj.getMousePosition();
            if (curID == 0 && showerMode == 0) {
                // The loop stops once a step ends, so one drag frame ends at most one step.
                for (int i = 0; i < dust1.Length && rub[curID]; i++) {
                    if (dust1[i].getAlpha() > 0) {
                        dist = curHit.getDistance(dust1[i]);
                        if (dist < 1.5f) {
                                                    
                            CleanParticle[curID].Emit(2);
                            dust1[i].setAlpha(dust1[i].getAlpha() - 0.02f);
                            // The array-wide alpha divided by the item count, taken from 1,
                            // becomes the bar's x scale; a value of 3 over 4 items gives 1 - 0.75
                            // = 0.25.
                            scaleVal = dust1.getAlpha() / dust1.Length;
                            scaleVal = 1 - scaleVal;
                            bar.transform.localScale = new Vector3(scaleVal, 1f, 1f);
                        }
                        // Checked for every still-visible sprite, including ones out of range, so
                        // the step can end on the scaleVal already reached.
                        ProgressEndCheck();
                    }
                }

            }


            if (curID == 1) {
                for (int i = 0; i < drops.Length && rub[curID]; i++) {
                    if (drops[i].getAlpha() > 0) {
                        dist = curHit.getDistance(drops[i]);
                        if (dist < 0.5f) {
                            CleanParticle[curID].Emit(2);                            
                            drops[i].setAlpha(drops[i].getAlpha() - 0.02f);
                            scaleVal = drops.getAlpha() / drops.Length;
                            scaleVal = 1 - scaleVal;
                            bar.transform.localScale = new Vector3(scaleVal, 1f, 1f);
                        }
                        ProgressEndCheck();
                    }

                }
            }
        }
    }
    /// <summary>
    /// Stops the tool sound and returns the tool to where its drag began; progress made so far is
    /// kept.
    /// </summary>
    public void EndClean() {
        settingMngr.StopSounds();
        curObj.transform.position = Pos;
    }
    /// <summary>
    /// Once the bar reaches 0.98, the step ends: rub is cleared so onDrag stops acting for this
    /// tool, the bar is reset to a thin sliver, and the tool is returned and hidden before the next
    /// step is chosen.
    /// </summary>
    private void ProgressEndCheck() {
        if (scaleVal >= 0.98f) {
            scaleVal = 0;
            rub[curID] = false;
            loader.SetActive(false);
            settingMngr.StopSounds();
            bar.transform.localScale = new Vector3(0.01f, 1f, 1f);
            curObj.transform.position = Pos;
            curObj.SetActive(false);
            checkCleaningEnd();
        }
    }
    /// <summary>
    /// Because curBtn already points past the step just enabled, the level ends when the last
    /// enabled step finishes. Example with "01": start enables 0 and curBtn becomes 1; finishing 0
    /// enables 1 and curBtn becomes 2; finishing 1 sees 2 &gt;= 2 and fires onCompleteCleaning.
    /// </summary>
    void checkCleaningEnd() {
        if (curBtn >= cleaningOrder.Length) {

            Log("CLEANING LEVEL FINSIHED");
            if (onCompleteCleaning.GetPersistentEventCount() > 0) {
                onCompleteCleaning.Invoke();
            }
        } else {
            if (isIconClean) {
                EnableBtn();
            } else { 
                print(tempArr2[curBtn]);
                EnableObj(tempArr2[curBtn]);
                curBtn++;
            }
        } 
    }

    /// <summary>
    /// Sound indices for tools start at 4, so tool n plays particle sound 4 + n.
    /// </summary>
    void setSounds(int n) {
        int temp = 4;
        settingMngr.PlayParticleSnd(temp + n);
       
    }
    /// <summary>
    /// Gives each object a CanvasGroup if it lacks one, so one exists before EnableDrag is called
    /// on it.
    /// </summary>
    void checkCanvasGroup(GameObject obj) {
        if (obj.GetComponent<CanvasGroup>() == null) {
            obj.AddComponent<CanvasGroup>();
        } 
    }
    
    /// <summary>
    /// Logs only, so a missing reference does not stop the flow here.
    /// </summary>
    void Log(string str) {
        Debug.Log(str);
    }
    
}
