/*
 * Draws a vertically centred column of immediate-mode buttons, one per string in
 * arrayOfLanguarges, and raises EventLanguargeSelected with the clicked index. Setting IsDraw to
 * true hooks RootUpdate and RootOnGUI into the shared Root's per-frame events and, the first time
 * only, loads textures and the saved scroll offset; setting it to false unhooks them. RootUpdate
 * turns mouse-wheel input into a pending step, which the next GUI pass applies within bounds.
 */
using UnityEngine;

namespace LocalizationPC
{
	public class GUIClass
	{
		public delegate void DelegateInt(int languagreIndex);
		public event DelegateInt EventLanguargeSelected;

		private Texture2D txBtNormal, txBtHover, txBtActive;
		private int buttonWidth, buttonHeight;
		private int verticalOffset = 6;
		/// <summary>
		/// scrollOffset shifts every button in pixels; mouseScrollWheel holds a pending step of
		/// plus or minus scrollPower until a GUI pass uses it.
		/// </summary>
		private int scrollOffset = 0, scrollPower = 10, mouseScrollWheel = 0;
		private GUIStyle styleButton = new GUIStyle();
		private bool wasInited = false, isDraw = false;

		public string[] arrayOfLanguarges;

		/// <summary>
		/// PlayerPrefs key under which scrollOffset survives between runs.
		/// </summary>
		const string PPREF_scrollOffset = "LocalizationPC.GUIClass=scrollOffset";
		
		private void Init () 
		{
			txBtNormal = Resources.Load("LocalizatorPC/Images/btNormal", typeof(Texture2D)) as Texture2D;
			if (txBtNormal == null) Debug.LogError("Can't load gui-texture from PLUGIN_RESOURCES_FOLDER/LocalizatorPC/Images/btNormal. Plugin *LocalizationPC*. Class *GUIClass*. ");

			txBtHover = Resources.Load("LocalizatorPC/Images/btHover") as Texture2D;
			if (txBtHover == null) Debug.LogError("Can't load gui-texture from PLUGIN_RESOURCES_FOLDER/LocalizatorPC/Images/btHover. Plugin *LocalizationPC*. Class *GUIClass*. ");

			txBtActive = Resources.Load("LocalizatorPC/Images/btActive") as Texture2D;
			if (txBtActive == null) Debug.LogError("Can't load gui-texture from PLUGIN_RESOURCES_FOLDER/LocalizatorPC/Images/btActive. Plugin *LocalizationPC*. Class *GUIClass*. ");

			buttonWidth = 350;
			buttonHeight = 50;

			styleButton.normal.background = txBtNormal;
			styleButton.hover.background = txBtHover;
			styleButton.active.background = txBtActive;
			
			styleButton.normal.textColor = Color.black;
			styleButton.hover.textColor = Color.white;
			styleButton.active.textColor = Color.white;
			
			styleButton.fontSize = 17;
			styleButton.alignment = TextAnchor.MiddleCenter;

			LoadFromPlayerPref();
		}

		public bool IsDraw
		{
			set
			{
				if(value)
				{
					if(isDraw == false)
					{
						Root.Instance.EventRootOnGUI += RootOnGUI;
						Root.Instance.EventRootUpdate += RootUpdate;

						// Init runs only on the first switch-on, even after later off/on toggles.
						if(wasInited == false)
						{
							wasInited = true;
							Init();
						}
						
						isDraw = true;
					}
				}
				else if(value == false)
				{
					if(isDraw == true)
					{
						Root.Instance.EventRootOnGUI -= RootOnGUI;
						Root.Instance.EventRootUpdate -= RootUpdate;
						isDraw = false;
					}
				}
			}
		}

		/// <summary>
		/// Установить массив с текстом на кнопках
		/// </summary>
		/// <value>The array of language.</value>
		public string[] ArrayOfLAnguarges
		{
			set
			{
				arrayOfLanguarges = value;
			}
		}

		private void SaveToPlayerPref()
		{
			PlayerPrefs.SetInt(PPREF_scrollOffset, scrollOffset);		
		}

		private void LoadFromPlayerPref()
		{
			scrollOffset = PlayerPrefs.GetInt(PPREF_scrollOffset, 0);
		}

		/// <summary>
		/// Runs in Update and only sets the pending step; a later wheel event overwrites one that
		/// hasn't been used yet.
		/// </summary>
		private void RootUpdate()
		{
			//code process scrolling in RootOnGUI()
			if( Input.GetAxis("Mouse ScrollWheel") > 0 ) mouseScrollWheel = scrollPower;
			if( Input.GetAxis("Mouse ScrollWheel") < 0 ) mouseScrollWheel =  -scrollPower;
		}

		private void RootOnGUI()
		{
			ProcessingGUIButtons();
		}

		private void ProcessingGUIButtons()
		{
			// This must be set before IsDraw is true, or Length throws on null. The block, gaps
			// included, is centred vertically: with 4 buttons on a 600 px screen, it runs from 191
			// to 409.
			int countButtons = arrayOfLanguarges.Length;
			int heightAllBtns = countButtons * buttonHeight + (countButtons - 1) * verticalOffset;
			int startHeightForGUI = UnityEngine.Screen.height/2 - heightAllBtns/2;
			int endHeightForGUI = UnityEngine.Screen.height/2 + heightAllBtns/2;

			#region - SCROLL -
			// SCROLL UP
			if(mouseScrollWheel > 0)
			{
				// Scrolling up is allowed only while the top button sits above the screen top;
				// otherwise the step stays pending.
				if(scrollOffset + startHeightForGUI < 0)
				{
					scrollOffset += mouseScrollWheel;
					mouseScrollWheel = 0;
				}
			}
			// SCROLL DOWN
			else if(mouseScrollWheel < 0)
			{
				// Scrolling down is allowed only while the bottom edge is below the screen; each
				// step is 10 px.
				if(scrollOffset + endHeightForGUI  > UnityEngine.Screen.height)
				{
					scrollOffset += mouseScrollWheel;
					mouseScrollWheel = 0;
				}
			}

			// sometimes position can be bad - fix it
			if(scrollOffset + startHeightForGUI > +20 || scrollOffset + endHeightForGUI < UnityEngine.Screen.height - 20)
			{
				// A gap of more than 20 px at the top or bottom snaps the block back to centred.
				// In the 191-to-409 example on 600 px, 191 is already over 20, so a block that
				// fits on screen always stays at offset 0.
				scrollOffset = 0;
			}
			#endregion - SCROLL -
			
			#region - SHOW BUTTONS -
			for(int i = 0; i < countButtons; i++)
			{
				// Each button also moves down by verticalOffset*i, the gaps that heightAllBtns counts.
				int buttonPosY = startHeightForGUI + (i*buttonHeight) + scrollOffset;
					
				if(GUI.Button(new Rect(UnityEngine.Screen.width/2 - buttonWidth/2, 
				                       buttonPosY + (verticalOffset*i), 
				                       buttonWidth, buttonHeight), arrayOfLanguarges[i], styleButton)) 
				{
					// The offset is saved on each click, not on scroll, so Init restores the
					// position as of the last selection.
					SaveToPlayerPref();

					// Listeners get the button's index into arrayOfLanguarges; nothing fires when
					// none are attached.
					if(EventLanguargeSelected != null)
						EventLanguargeSelected(i);
				}
			}
			#endregion - SHOW BUTTONS -
		} //ProcessingGUIButtons -------------------

	}
}
