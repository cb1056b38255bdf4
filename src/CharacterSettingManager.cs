/*
 * Runs once in Start: the static man flag is copied into a new DressManager on the "Player"
 * object, so later changes to it don't reach that manager; the four bones go to a GUISlideDress
 * whose buttons call that manager, and ok loads sceneToLoad through SceneLoader.
 */
using UnityEngine;

/// <summary>
/// Manager of the character_settings scene: dresses the player tagged "Player" through the
/// GUISlideDress buttons and loads sceneToLoad on "ok".
/// </summary>
public class CharacterSettingManager : MonoBehaviour
{
	public static bool man = true;

	public GameObject HeadBone;
	public GameObject SpineBone;
	public GameObject ThighBone;
	public GameObject ToeBone;

	public string sceneToLoad = "room1";

	DressManager dressManager;

	GUISlideDress guiSlideDress = new GUISlideDress();

	void Start ()
	{
		// Needs an object tagged "Player"; with none the lookup returns null and Start throws.
		dressManager = GameObject.FindGameObjectWithTag("Player").AddComponent<DressManager>();
		dressManager.man = man;

		guiSlideDress.Init(HeadBone, SpineBone, ThighBone, ToeBone);
		guiSlideDress.EventButtonPressdChangeHair += dressManager.SlideDressHair;
		guiSlideDress.EventButtonPressdChangeShirt += dressManager.SlideDressShirt;
		guiSlideDress.EventButtonPressdChangePants += dressManager.SlideDressPants;
		guiSlideDress.EventButtonPressdChangeShoes += dressManager.SlideDressShoes;
		guiSlideDress.EventButtonPressdOk += CALLBACK_GUISlideDressOk;
		guiSlideDress.Show();
	}

	void CALLBACK_GUISlideDressOk()
	{
		SceneLoader.LoadScene(sceneToLoad);
	}
}
