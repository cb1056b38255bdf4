using UnityEngine;

/// <summary>
/// Plays the player's animations by index on the Animator of this object: 300 is walk, 301 idle,
/// the dance movements are 0 to 9.
/// </summary>
public class AnimatorMy : MonoBehaviour
{
	const string ANIMATION_INDEX = "AnimationIndex";

	public void PlayAnimationByIndex(int index)
	{
		GetComponent<Animator>().SetInteger(ANIMATION_INDEX, index);
	}
}
