/*
 * Loads the scene at build index 1 asynchronously after one second, and holds activation until
 * progress reaches 0.9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoveToGameScene : MonoBehaviour {

	AsyncOperation sceneAO;

	[SerializeField] Slider loadingProgbar;
	[SerializeField] Text loadingText;

	//define by unity
	const float LOAD_READY_PERCENTAGE = 0.9f;

	void Start(){
		StartCoroutine (go ());
	}
	
	IEnumerator go(){
		yield return new WaitForSeconds (1f);
		sceneAO = SceneManager.LoadSceneAsync (1);
		sceneAO.allowSceneActivation = false;

		while (!sceneAO.isDone) {
			// While activation is disallowed, Unity stops progress at 0.9, so isDone would never
			// become true without this.
			if (sceneAO.progress >= LOAD_READY_PERCENTAGE) {
				sceneAO.allowSceneActivation = true;
			}
			Debug.Log (sceneAO.progress);
			yield return null;
		}
	}
}
