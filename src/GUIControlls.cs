/*
 * Draws three movement buttons near the bottom-left corner and raises one event for each GUI pass
 * while a button is held. The class is not a MonoBehaviour, so Unity never calls its Start or
 * Update. Drawing happens only in RootOnGUI, which Show hooks to Root's EventRootOnGUI and Hide
 * unhooks. The show flag keeps either call from hooking or unhooking twice.
 */
using UnityEngine;

public class GUIControlls
{
	public int ButtonsSize = 50;
	public int OffsetHorisontal = 5;
	public int OffsetVertical = 10;
	bool show = false;

	public delegate void DelegateEmpty ();
	public event DelegateEmpty EventButtonPressdLeft;
	public event DelegateEmpty EventButtonPressdRight;
	public event DelegateEmpty EventButtonPressdTop;

	void Start () 
	{		
	}
	
	void Update () 
	{
	}

	void RootOnGUI()
	{
		// RepeatButton returns true on every pass while held. On an 800-pixel-high screen with the
		// defaults, the row sits at y 690, with LEFT at x 5, MOVE at 55 and RIGHT at 105.
		if(GUI.RepeatButton(
			new Rect(OffsetHorisontal, 
				Screen.height - ButtonsSize*2 - OffsetVertical, 
				ButtonsSize, ButtonsSize), "LEFT"))
		{
			if(EventButtonPressdLeft != null)
				EventButtonPressdLeft();
		}
		if(GUI.RepeatButton(			
			new Rect(OffsetHorisontal + ButtonsSize*2,
				Screen.height - ButtonsSize*2 - OffsetVertical, 
				ButtonsSize, ButtonsSize), "RIGHT"))
		{
			if(EventButtonPressdRight != null)
				EventButtonPressdRight();
		}
		if(GUI.RepeatButton(
			new Rect(OffsetHorisontal + ButtonsSize,
				Screen.height - ButtonsSize*2 - OffsetVertical, 
				ButtonsSize, ButtonsSize), "MOVE"))
		{
			if(EventButtonPressdTop != null)
				EventButtonPressdTop();
		}
	}


	public void Show()
	{
		if (show)
			return;
		show = true;
		Root.Instance.EventRootOnGUI+= RootOnGUI;		
	}
	public void Hide () 
	{
		if (!show)
			return;
		show = false;
		Root.Instance.EventRootOnGUI-= RootOnGUI;		
	}
}
