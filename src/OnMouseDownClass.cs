/*
 * Forwards Unity's OnMouseDown, sent when this object's collider is clicked, to subscribers as an
 * event carrying the clicked object.
 */
using UnityEngine;

public class OnMouseDownClass:MonoBehaviour
{
	public delegate void DelegateGameObj (GameObject obj);
	public event DelegateGameObj EventOnMouseDown;

	void OnMouseDown()
	{        
		if(EventOnMouseDown!=null)
		EventOnMouseDown(this.gameObject);
    }
}
