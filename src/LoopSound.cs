/*
 * Draws a "P>" button in the bottom row that asks the assigned AutoplaySounds to play its next
 * sound.
 */
using UnityEngine;

public class LoopSound : MonoBehaviour
{
	public AutoplaySounds autoplaySound;

	int ButtonsSize = 50;
	int OffsetHorisontal = 10;
	int OffsetVertical = 5;
	int OffsetBetweenButtons = 3;
	Rect finalPosition;

	// Use this for initialization
	void Start () 
	{
		// Placed in the third slot of the bottom row: x = 2*50 + 2*10 = 120 and y = Screen.height
		// - 55. It is computed once, so later screen-size changes do not move it.
		finalPosition = new Rect(ButtonsSize*2 + OffsetHorisontal*2, 
			Screen.height - ButtonsSize - OffsetVertical, 
			ButtonsSize, ButtonsSize);
	}
	
	void OnGUI () 
	{
		MyGUI.MySkin.Instance.Apply ();
		if(GUI.Button(finalPosition, "P>"))
		{
			autoplaySound.NextSound();
		}
	}
}
