/*
 * Draws four ">" buttons stacked at three quarters of the screen width, with shoes at the bottom
 * and then pants, shirt and hair above it. An "ok" button sits in the bottom-right corner, and
 * each click raises the matching event. Init must succeed with four non-null bones before Show
 * will hook RootOnGUI to Root's EventRootOnGUI; Hide unhooks it.
 */
using UnityEngine;

public class GUISlideDress
{
	public int ButtonSize = 0;

	public GameObject HeadBone;
	public GameObject SpineBone;
	public GameObject ThighBone;
	public GameObject ToeBone;

	bool initDone = false;

	public delegate void DelegateEmpty ();
	public event DelegateEmpty EventButtonPressdChangeHair;
	public event DelegateEmpty EventButtonPressdChangeShirt;
	public event DelegateEmpty EventButtonPressdChangePants;
	public event DelegateEmpty EventButtonPressdChangeShoes;
	public event DelegateEmpty EventButtonPressdOk;

	bool show = false;

	void RootOnGUI()
	{
		MyGUI.MySkin.Instance.Apply ();

		// Button size and gap are recomputed on every GUI pass from screen percentages, so the
		// layout follows the current screen size.
		ButtonSize = ElnoZa.Cinema.ScreenPercentage.PersentToPX (12);
		int offset = ElnoZa.Cinema.ScreenPercentage.PersentToPX (2);
		if(GUI.Button(new Rect(Screen.width/4 *3, Screen.height - ButtonSize, 
			ButtonSize, ButtonSize),">"))				
				{
					if (EventButtonPressdChangeShoes != null)
						EventButtonPressdChangeShoes ();
				}
		// Each row sits one button height plus one gap above the previous: the pants button's top
		// is Screen.height - 2*ButtonSize - offset.
		if(GUI.Button(new Rect(Screen.width/4 *3, Screen.height - ButtonSize*2 - offset, 
			ButtonSize, ButtonSize),">"))				
				{
					if (EventButtonPressdChangePants != null)
						EventButtonPressdChangePants ();
				}
		if(GUI.Button(new Rect(Screen.width/4 *3, Screen.height - ButtonSize*3 - offset*2, 
			ButtonSize, ButtonSize),">"))				
				{
					if (EventButtonPressdChangeShirt != null)
						EventButtonPressdChangeShirt ();
				}
		if(GUI.Button(new Rect(Screen.width/4 *3, Screen.height - ButtonSize*4 - offset*3, 
			ButtonSize, ButtonSize),">"))				
				{
					if (EventButtonPressdChangeHair != null)
						EventButtonPressdChangeHair ();
				}
		if(GUI.Button(new Rect(Screen.width - ButtonSize, Screen.height - ButtonSize, 
			ButtonSize, ButtonSize),"ok"))				
				{
					if(EventButtonPressdOk != null)
						EventButtonPressdOk();
				}
	}
	/// <summary>
	/// Centres a button vertically on the bone's screen position. The y is flipped because
	/// WorldToScreenPoint counts from the bottom, while GUI rectangles count from the top.
	/// </summary>
	Rect GetRectFromBone(GameObject bone)
	{	
		Vector3 center = Camera.main.WorldToScreenPoint(bone.transform.position);
		return new Rect(Screen.width/4 *3, Screen.height - center.y - ButtonSize/2, ButtonSize, ButtonSize);
	}
	public void Init(
		GameObject _HeadBone,
		GameObject _SpineBone,
		GameObject _ThighBone,
		GameObject _ToeBone)
	{	
		// All four bones are required; if any is null nothing is stored and initDone stays false,
		// so Show keeps refusing.
		if (_HeadBone == null || _SpineBone == null || _ThighBone == null || _ToeBone == null)
		{
		Debug.LogError("_HeadBone == null || _SpineBone == null || _ThighBone == null || _ToeBone == null");
			return;
		}

		HeadBone = _HeadBone;
		SpineBone = _SpineBone;
		ThighBone = _ThighBone;
		ToeBone = _ToeBone;

		initDone = true;
	}

	public void Show()
	{
		if (show)
			return;

		// Logs an error instead of drawing until Init has succeeded at least once.
		if (initDone)
		{
		show = true;
		Root.Instance.EventRootOnGUI+= RootOnGUI;		
		}
		else
		Debug.LogError("Сначала вызовите функцию Init, хотябы 1 раз.");
	}
	public void Hide () 
	{
		if (!show)
			return;
		show = false;
		Root.Instance.EventRootOnGUI-= RootOnGUI;		
	}
}
