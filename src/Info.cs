/*
 * Shows a paged list of localized info messages, with a play button that loads the
 * bundleVersionChecker scene and a button that steps to the next message. Start fills infoList. On
 * each pass OnGUI draws the current message and adds link buttons for messages 2 and 3. Pressing
 * Escape quits the application.
 */
using UnityEngine;
using System.Collections.Generic;
using MyGUI;

public class Info : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
		// The order here drives the switch in OnGUI: the social-networks text appears twice, at 2
		// and 3, and each copy gets a different set of link buttons.
		infoList.Add(Localizator.I.String(LE_XML_info.FOUND_ERROR));
		infoList.Add(Localizator.I.String(LE_XML_info.WANT_PHOTO));
		infoList.Add(Localizator.I.String(LE_XML_info.SOCIAL_NETWORKS));
		infoList.Add(Localizator.I.String(LE_XML_info.SOCIAL_NETWORKS));
		infoList.Add(Localizator.I.String(LE_XML_info.HAVE_IDEA));
		infoList.Add(Localizator.I.String(LE_XML_info.HELP_MAKE_BETTER));
		infoList.Add(Localizator.I.String(LE_XML_info.THANK_YOU));		
	}
	
	void OnGUI() 
	{
		// Input is polled inside OnGUI, which can run several times per frame; Escape exits the
		// application.
		if (Input.GetKeyDown(KeyCode.Escape))
		{Application.Quit();}
		Text();
		switch (curentMassage) 
		{
		case 2:
			ButtonsOfSocialNetworks();
			break;
		case 3:
			ButtonsOfSocialNetworks2();
			break;
		default:
			break;
		}
		NavigationButtons();
	}
	List<string> infoList=new List<string>();
	int curentMassage = 0;
	int bottomOffset = 10;
	int buttonPlayWidth = 160;
	int buttonPlayHeight = 50;

	void Text()
	{
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.color = Color.black;

		// The label fills the screen above the bottom button row, with a 30-pixel margin at each
		// side and 10 at the top.
		GUI.Label( 
			new Rect(30 ,
			10,
			Screen.width-60 ,
			Screen.height - buttonPlayHeight - bottomOffset - 30), infoList[curentMassage]);

		GUI.color = Color.white;
	}

	void NavigationButtons()
	{		
		if(GUI.Button(
			new Rect(
				Screen.width - buttonPlayWidth , 
				Screen.height - buttonPlayHeight , 
				buttonPlayWidth , 
				buttonPlayHeight),
			Localizator.I.String(LE_XML_info.PLAY)
            ))
        {
            SceneLoader.LoadScene("bundleVersionChecker");
		}

		int labelWidth = 160;
		int labelHeigth = 50;
		// The caption shows a 1-based position, for example "3/7" while curentMassage is 2.
		// Clicking on the last message wraps back to the first.
		if (GUI.Button(new Rect(0,
		                            Screen.height - labelHeigth , 
		                            labelWidth , labelHeigth), 
		               Localizator.I.String(LE_XML_info.GET_MORE)+" "+
		               (curentMassage +1)+"/"+infoList.Count))
		{
			curentMassage ++;
			if (curentMassage > infoList.Count - 1) 
			{
				curentMassage = 0;
			}
		}

	}

	void ButtonsOfSocialNetworks()
	{
		int topOffset = 40;
		int leftOffset = 20 ;
		int height = 40;
		int width = Screen.width - leftOffset*2;
		int betweenButton = 5;
		// finalY moves down one button height plus a 5-pixel gap per button, so the buttons start
		// at 40, 85 and 130.
		int finalY = topOffset;
		if(GUI.Button(
			new Rect(leftOffset , 
				finalY, 
				width , 
				height),
			Localizator.I.String(LE_XML_info.FACEBOOK)))
		{
			Application.OpenURL ("http://facebook.com/elnoza");
		}
		finalY += height + betweenButton;
		if(GUI.Button(
			new Rect(leftOffset , 
				finalY, 
				width , 
				height),
			Localizator.I.String(LE_XML_info.VKONTAKTE)))
		{
			Application.OpenURL ("http://vk.com/club00000000");
		}
		finalY += height + betweenButton;
		if(GUI.Button(
			new Rect(leftOffset , 
				finalY , 
				width , 
				height),
			Localizator.I.String(LE_XML_info.BLOG)))
		{
			// This link comes from the localized strings, so it can differ by language.
			Application.OpenURL (Localizator.I.String(LE_XML_info.BLOG_LINK));
		}
	}
	/// <summary>
	/// Second link set, shown for message 3 and laid out like ButtonsOfSocialNetworks.
	/// </summary>
	void ButtonsOfSocialNetworks2()
	{
		int topOffset = 40;
		int leftOffset = 20 ;
		int height = 40;
		int width = Screen.width - leftOffset*2;
		int betweenButton = 5;
		int finalY = topOffset;
		if(GUI.Button(
			new Rect(leftOffset , 
				finalY, 
				width , 
				height),
			Localizator.I.String(LE_XML_info.SITE)))
		{
			Application.OpenURL ("http://studio-site.example");
		}
		finalY += height + betweenButton;
		if(GUI.Button(
			new Rect(leftOffset , 
				finalY, 
				width , 
				height),
			Localizator.I.String(LE_XML_info.YOUTUBE_CHANNEL)))
		{
			Application.OpenURL (Localizator.I.String(LE_XML_info.YOUTUBE_CHANNEL_LINK));
		}
	}
}
