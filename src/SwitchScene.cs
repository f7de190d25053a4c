/*
 * Loads a named scene after a fixed 0.3-second delay, which runs as a coroutine so LoadLevel
 * returns to its caller at once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SwitchScene : MonoBehaviour
{
	public virtual void LoadLevel(string lname)
	{
		StartCoroutine(WaitTime(0.3f, lname));
	}

	public virtual IEnumerator WaitTime(float time, string lname)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(lname);
	}

	public virtual void Main()
	{
	}
}
