/*
 * Runs the online dance room and keeps a static Instance, set in Start. It shows the name-entry
 * form from GUIEnterName until a name has been entered. Once an object tagged Player exists, it
 * shows the dance menu. Dance selections and the walk and idle methods all pass an animation index
 * to PlayerAnimationControllerRPC; Escape disconnects from Photon and loads character_settings.
 */
using UnityEngine;

public class LevelManagerRoom1Online : MonoBehaviour {

	private static LevelManagerRoom1Online instance;

	enum EnStates
	{
		ADDMOB_INIT,
		ADMOB_WAIT_FOR_CLOSE,
		START,
		WAIT_FOR_DRESSING_FINISH,
		UPDATE
	}

	EnStates enCurentState;
	
	DressManager dressManager;

	GUIDance guiDance = new GUIDance();

	/// <summary>
	/// Holds whichever instance ran Start last; null until then.
	/// </summary>
	public static LevelManagerRoom1Online Instance
	{
		get{return instance;}
		
	}

	private void Start()
	{
		instance = this;
	}

	void OnGUI()
	{
		if (!PhotonForAndroid.GUIEnterName.Instance.wasEntaredName)
			PhotonForAndroid.GUIEnterName.Instance.OnGUIMy();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            Photon.Pun.PhotonNetwork.Disconnect();
            SceneLoader.LoadScene("character_settings");
		}
		switch (enCurentState) 
		{			
		case EnStates.ADDMOB_INIT:
				enCurentState = EnStates.START;
				break;

		case EnStates.START:
			// The menu is shown and subscribed once here; the state change keeps this block from
			// running on later frames and subscribing the handler again.
			if(GameObject.FindGameObjectWithTag("Player") != null)				
			{
				guiDance.Show();
				guiDance.EventMovementSelected += CALLBACK_GUIDanceMovementselected;
				enCurentState = EnStates.WAIT_FOR_DRESSING_FINISH;
			}
		
		break;
		case EnStates.WAIT_FOR_DRESSING_FINISH:
				// No dressing is awaited in this scene; the state moves straight on to UPDATE.
				enCurentState = EnStates.UPDATE;
			break;
		default:
			break;
		}
	}
	void InitAnimations()
	{
		bool isMan = dressManager.man;
	}
	void CALLBACK_GUIDanceMovementselected(int index)
	{
		PhotonForAndroid.PlayerAnimationControllerRPC.Instance.PlayAnimationByIndex (index);
	}

	public void PlayWalkAnimation()
	{
		PhotonForAndroid.PlayerAnimationControllerRPC.Instance.PlayAnimationByIndex (300);
	}
	public void PlayIdleAnimation()
	{
		PhotonForAndroid.PlayerAnimationControllerRPC.Instance.PlayAnimationByIndex (301);
	}
}
