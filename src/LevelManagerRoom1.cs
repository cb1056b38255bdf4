/*
 * Runs the offline dance room through a per-frame state machine. Once an object tagged Player
 * exists, it shows the dance menu, adds a DressManager to that object and waits for
 * DressingFinished. It then attaches AnimatorMy to the gender's child object. Menu selections go
 * to PlayerAnimationControllerRPC as animation indices, and Escape disconnects from Photon and
 * returns to character_settings.
 */
using UnityEngine;

public class LevelManagerRoom1 : MonoBehaviour {

	enum EnStates
	{
		ADDMOB_INIT,
		ADMOB_WAIT_FOR_CLOSE,
		START,
		WAIT_FOR_DRESSING_FINISH,
		UPDATE
	}

	/// <summary>
	/// Starts at ADDMOB_INIT, the enum's first value, which Update turns into START on the first
	/// frame.
	/// </summary>
	EnStates enCurentState;
	
	DressManager dressManager;

	GUIDance guiDance = new GUIDance();

	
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
			if(GameObject.FindGameObjectWithTag("Player") != null)				
			{	
				guiDance.Show();
				guiDance.EventMovementSelected += CALLBACK_GUIDanceMovementselected;

				// man is set right after AddComponent; the new component's Start runs later,
				// before its first Update, so ApplytDress sees this value.
				dressManager = GameObject.FindGameObjectWithTag("Player").AddComponent<DressManager>();
				
				dressManager.man = CharacterSettingManager.man;		

				enCurentState = EnStates.WAIT_FOR_DRESSING_FINISH;
			}
		
		break;
		case EnStates.WAIT_FOR_DRESSING_FINISH:
			if (dressManager.DressingFinished)
			{
				InitAnimations();
				enCurentState = EnStates.UPDATE;
			}
			break;
		default:
			break;
		}
	}
	void InitAnimations()
	{
		string man = "";
		if (dressManager.man)
			man = "man_file";
		else
		man = "woman_file";
		GameObject curentPlayer = GameObject.FindGameObjectWithTag("Player");
		if (curentPlayer == null)
		{
			Debug.LogError ("Error");
		}
		// Finds a direct child named for the gender, so the player hierarchy must contain a child
		// with exactly that name.
		Transform RootBone = curentPlayer.transform.Find(man);
		if (RootBone == null)
		{
			Debug.LogError ("Error");
		}
		
		RootBone.gameObject.AddComponent<AnimatorMy>();
	}
	void CALLBACK_GUIDanceMovementselected(int index)
	{
		PhotonForAndroid.PlayerAnimationControllerRPC.Instance.PlayAnimationByIndex (index);
	}
}
