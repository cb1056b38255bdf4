/*
 * Draws a row of numbered buttons at the top left, with "<" and ">" buttons on either side that
 * page through the numbers. Pressing a number raises EventMovementSelected with that number. The
 * row is drawn only while Show has hooked RootOnGUI to Root's EventRootOnGUI.
 */
using UnityEngine;

public class GUIDance
{
	public int ButtonsSize = 50;
	public int OffsetHorisontal = 10;
	public int OffsetVertical = 5;
	public int OffsetBetweenButtons = 3;
	int numberOfButtons = 5;
	int curentScale = 0;

	bool show = false;

	public delegate void DelegateInt (int index);
	public event DelegateInt EventMovementSelected;

	void Start () 
	{		
	}
	
	void UpdateMy () 
	{
		Rect rect = new Rect(OffsetHorisontal, OffsetVertical, ButtonsSize, ButtonsSize);
		if (GUI.Button(rect, "<"))
			ShiftScaleLeft();

		// Each button is placed one step right of the last, so the first number sits one slot
		// after the "<" button.
		for (int i = curentScale; i < curentScale + numberOfButtons; i++)
		{
			rect.x += ButtonsSize + OffsetBetweenButtons;
			if (GUI.Button(rect, i.ToString()))
			{
				if (EventMovementSelected != null)
					EventMovementSelected(i);
			}
		}

		rect.x += ButtonsSize + OffsetBetweenButtons;
		if (GUI.Button(rect, ">"))
			ShiftScaleRight();
	}

	void RootOnGUI()
	{
		UpdateMy ();
		MyGUI.MySkin.Instance.Apply ();
	}
	void ShiftScaleLeft()
	{
		
		// Paging wraps between two pages: from 0 the scale becomes -5 and is set to 5, and from 5
		// it goes to 0. ShiftScaleRight takes 0 to 5, then 10, which is reset to 0, so only
		// buttons 0-4 and 5-9 are ever shown.
		curentScale -= numberOfButtons;
		if (curentScale < 0) 
		{
			curentScale = numberOfButtons;
		}
	}
	void ShiftScaleRight()
	{
		
		curentScale += numberOfButtons;
		if (curentScale > numberOfButtons) 
		{
			curentScale = 0;
		}
	}



	public void Show()
	{
		if (show)
			return;
		show = true;
		Root.Instance.EventRootOnGUI += RootOnGUI;		
	}
	public void Hide () 
	{
		if (!show)
			return;
		show = false;
		Root.Instance.EventRootOnGUI -= RootOnGUI;		
	}
}
