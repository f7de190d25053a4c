/*
 * Reloads the active scene or loads a named one, playing the click sound first; SettingsManager
 * must be on the same object. LoadLevel keeps the name and LoadScene loads it 0.3 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
public class SwitchSceneCS : MonoBehaviour {

	SettingsManager settingMngr;
	// Use this for initialization
	void Start () {
		settingMngr = GetComponent<SettingsManager> ();
	}

	/// <summary>
	/// Loads the current scene.
	/// </summary>
	public void LoadCurrentScene()
	{
		settingMngr.BtnClickSnd ();
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
	string levelName;
	void LoadLevel(string str)
	{
		settingMngr.BtnClickSnd ();
		levelName = str;
		Invoke ("LoadScene", 0.3f);

	}

	void LoadScene()
	{
		SceneManager.LoadScene (levelName);
	}

}
