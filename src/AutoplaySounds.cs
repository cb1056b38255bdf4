/*
 * Plays clips from an array through an AudioSource that Start adds to this GameObject, so the
 * other methods must not be called before Start has run. Callers can restart the current clip,
 * step to the next one with wraparound, or jump to an index.
 */
using UnityEngine;

public class AutoplaySounds : MonoBehaviour {
    public AudioClip[] audioclips;
    private AudioSource audioSource;
    [HideInInspector]
    public int curentSoundToPlay = 0;

    [SerializeField]
    private bool playOnAwake = true;

    void Start () {
        audioSource = this.gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.loop = false;
        if(playOnAwake)
        {
            audioSource.clip = audioclips[curentSoundToPlay];
            audioSource.Play();
        }
    }

    public void FromBegin(){        
        audioSource.Stop();
        audioSource.Play();
    }

    void Update () {
        
	}

    public void NextSound() {

        curentSoundToPlay++;
        // Wraps to the first clip, so with three clips, index 2 steps to 0.
        if (curentSoundToPlay >= audioclips.Length) {
            curentSoundToPlay = 0;
        }
        audioSource.clip = audioclips[curentSoundToPlay];
        audioSource.Play();
    }

    public void PlaySoundNumber(int soundNumber) {

        curentSoundToPlay = soundNumber;
        // Any index at or past the array length falls back to the first clip.
        if (curentSoundToPlay >= audioclips.Length) {
            curentSoundToPlay = 0;
        }
        audioSource.clip = audioclips[curentSoundToPlay];
        audioSource.Play();
    }
}
