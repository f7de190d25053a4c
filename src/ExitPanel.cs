/*
 * Pressing Escape plays the panel's "movein" clip through PanelIn; QuitPanel plays "moveout" to
 * hide it, and ExitApp quits the application.
 */
using System;
using UnityEngine;

[Serializable]
public partial class ExitPanel : MonoBehaviour
{
	public GameObject Panel;

	public virtual void ExitApp()
	{
		Application.Quit();
	}

	public virtual void QuitPanel()
	{
		Panel.Play("moveout");
	}

	public virtual void PanelIn()
	{
		Panel.Play("movein");
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.PanelIn();
		}
	}

	public virtual void Main()
	{
	}
}
