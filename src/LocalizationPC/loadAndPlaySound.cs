using System;
using UnityEngine;
using System.Collections;

namespace LocalizationPC
{
	/// <summary>
	/// Loads a sound from the language folder and plays it on a helper object; Root runs the
	/// download coroutine.
	/// </summary>
	public class LoadAndPlaySound
	{
		public static string LanguargeFolder = "";

	    private MonoBehaviour monoBehaviourROOT;
	    private GameObject objHelper;
		private AudioSource audioSource;
		private AudioClip audio;
		private bool loadingFinishedOrError = true;

		public void InitAutoFlag()
		{
			if (objHelper == null)
			{
				objHelper = new GameObject("[helper]LoadAndPlaySound");
				audioSource = objHelper.AddComponent<AudioSource>();
				monoBehaviourROOT = Root.Instance;
			}
		}

		public void LoadFromPath(string _soundPathName)
	    {
			InitAutoFlag();
			loadingFinishedOrError = false;
			// The language folder is relative to the game's folder, the parent of dataPath.
			monoBehaviourROOT.StartCoroutine(DownloadSoundFromFolder("file://" + Application.dataPath + "/../" + LanguargeFolder + _soundPathName));
	    }

	    public bool IsPlayingNow()
	    {
	        return audioSource != null && audioSource.isPlaying;
	    }
		
	    // Downloading audio file and play it after downloading finish
	    IEnumerator DownloadSoundFromFolder(string _path)
	    {		
			WWW www = new WWW(_path);
			yield return www;
			
			if(www.error != null)
			{
				Debug.LogError("Load sound www error: "+ www.error);
				loadingFinishedOrError = true;				
				www.Dispose();
			}
			else 
			{
				// The previous clip is stopped and detached before it is destroyed, so the source
				// never points at a destroyed clip.
				if(audio != null)
				{
					audioSource.Stop();
					audioSource.clip = null;
					UnityEngine.Object.Destroy(audio);
					audio = null;
				}
				audio = www.GetAudioClip(false);
				
				if(audio == null)
				{
					Debug.LogError("\tif(audio == null)"); 
					loadingFinishedOrError = true;
				}
				
				www.Dispose();
				PlayAudioClip(audio);
			}
	    } //DownloadSoundFromFolder --------------------------
		
		// Play and set parameters, looping, volume, etc
		private void PlayAudioClip(AudioClip audio)
		{
			// Nothing plays while another clip is still playing; the flag is still set, so the
			// load counts as finished.
			if(audio != null && audio.isReadyToPlay && audioSource.isPlaying == false)
			{
				audioSource.loop = true;
				audioSource.volume = 1f;
				
				audioSource.clip = audio;

				// The loop set above is overridden, so the clip plays once.
				audioSource.loop = false;
				audioSource.Play();
			}
			
			loadingFinishedOrError = true;
		} //PlayAudioClip ---------------------------------
	}
}
