/*
 * Drives the settings menu and is the sound front end that other scripts call. Start hides the
 * button mask, and 0.3 s later GetAudioManager finds the AudioManager on the object tagged Player
 * and the FlowerParticle object. Until that manager is found, the audio calls are skipped, except
 * ChangeBGM, which calls through directly. SettingsControl plays the in or out animation, spins
 * the settings button in Update for 0.8 s with its Button disabled, and then EnableSettingsBtn
 * restores it.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingsManager : MonoBehaviour {

    public GameObject settingsBtn ,btnsMask, btns,bgmBtn,soundBtn;
    public Sprite[] btnSprs;

    float rotSpeed;
    bool isSettingsOpen,isRotating;
    FlowerParticle flowerPart;
    AudioManager audioMngr;

    // Use this for initialization
    void Start()
    {
        btnsMask.SetActive(false);
        Invoke("GetAudioManager",0.3f);
    }

    // Update is called once per frame
    void Update()
    {
		if (isRotating) {
			settingsBtn.transform.Rotate(Vector3.forward * rotSpeed);
		}
    }

    /// <summary>
    /// Controls the bg music.
    /// </summary>
    /// <param name="n">N.</param>
    public void BGMControl(int n)
    {
        if (audioMngr != null)
        {
            // The returned flag picks between btnSprs[0] and btnSprs[1]; SoundControl does the
            // same with entries 2 and 3.
            if (audioMngr.BGMControl(n))
            {
                bgmBtn.GetComponent<Image>().sprite = btnSprs[0];

            }
            else
            {
                bgmBtn.GetComponent<Image>().sprite = btnSprs[1];
            }
        }

    }

    /// <summary>
    /// Controls the sound of the sounds.
    /// </summary>
    /// <param name="n">N.</param>
    public void SoundControl(int n)
    {
        if (audioMngr != null)
        {
            if (audioMngr.SoundControl(n))
            {
				
                soundBtn.GetComponent<Image>().sprite = btnSprs[2];
            }
            else
            {
                soundBtn.GetComponent<Image>().sprite = btnSprs[3];
            }
        }
    }

    /// <summary>
    /// Shows the settings pane.
    /// </summary>
    public void SettingsControl()
    {
        // Disabling the Button blocks another toggle until EnableSettingsBtn runs 0.8 s later.
        settingsBtn.GetComponent<Button>().enabled = false;
        isRotating = true;
		if (isSettingsOpen) {
			btns.GetComponent<Animator> ().Play ("SettingsAnimOut");
			// On close the mask is hidden only after 0.8 s, while opening shows it at once.
			Invoke ("HideMask", 0.8f);
			// Update rotates the button by this many degrees about z each frame: +5 while closing
			// and -5 while opening.
			rotSpeed = 5f;

		} else {
			btnsMask.SetActive (true);
			btns.GetComponent<Animator> ().Play ("SettingsAnimIn"); 
		rotSpeed = -5f;
		}

        isSettingsOpen = !isSettingsOpen;
        Invoke("EnableSettingsBtn",0.8f);
	    SettingBtnClickSnd ();
    }

    void EnableSettingsBtn()
    {
        settingsBtn.GetComponent<Button>().enabled = true;
        isRotating = false;
    }

    void HideMask()
    {
        btnsMask.SetActive(false);
    }

    /// <summary>
    /// Changes the BGM.
    /// </summary>
    /// <param name="n">N.</param>
    public void ChangeBGM(int n)
    {
        audioMngr.ChangeBGM(n);
    }

	public void PlayParticleSnd(int n)
	{
		if (audioMngr != null) {
			audioMngr.PlayParticle1Snd (n);
		}
	}

	public void PlayAtOnce(int n)
	{
		if (audioMngr != null) {
			audioMngr.PlayAtOnce(n);
		}
	}

	public void PlayAtOnce1(int n)
	{
		if (audioMngr != null) {
			audioMngr.PlayAtOnce1(n);
		}
	}
	public void StopSounds()
	{
		if (audioMngr != null) {
			audioMngr.StopSounds();
		}
	}
	public void BtnClickSnd()
	{
		if (audioMngr != null) {
			audioMngr.btnClickSrc.Play ();
		}
	}
	public void RevealSnd()
	{
		if (audioMngr != null) {
			audioMngr.revealSrc.Play ();
		}
	}
    public void DropSnd()
    {
        if (audioMngr != null)
        {
            audioMngr.dropSrc.Play();
        }
    }
    public void FireSnd()
    {
        if (audioMngr != null)
        {
            audioMngr.fireSrc.Play();
        }
    }

    public void StopFire()
    {
        if (audioMngr != null)
        {
            audioMngr.fireSrc.Stop();
        }
    }
    public void LevelFinishSnd()
    {
        if (audioMngr != null)
        {
            audioMngr.levelFinishSrc.Play();
        }

        // The flower particles play even when no AudioManager was found.
        if (flowerPart != null) {
            flowerPart.PlayFlowerParticle();
        }
    }

	void SettingBtnClickSnd()
	{
		if (audioMngr != null) {
			audioMngr.settingClickSrc.Play ();
		}
	}

    void GetAudioManager()
    {
        GameObject g = GameObject.FindGameObjectWithTag("Player");

        if (g != null)
        {
            audioMngr = g.GetComponent<AudioManager>();
			// Calling both controls with 0 sets the two button sprites from the audio manager's
			// reply as soon as the manager is found.
			BGMControl(0);
			SoundControl (0);
        }

        if (GameObject.Find("FlowerParticle") != null) {
            flowerPart = GameObject.Find("FlowerParticle").GetComponent<FlowerParticle>();
        }

    }


}
