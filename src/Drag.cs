/*
 * Moves its own object to the pointer while it is dragged and puts it above its siblings.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drag : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		
	}
	

	public void onDrag()
	{
        gameObject.getMousePosition ();
		this.transform.SetAsLastSibling ();
	}
}
