/*
 * Fetches text from a URL with a coroutine and sorts the result into a trimmed version string, a
 * no-connection flag or an error message. Instance lazily creates a GameObject carrying the
 * component. Callers start with LoadFromUrl, then poll LoadedSucsessful or ErrorGot.
 */
using UnityEngine;
using System;
using System.Collections;

namespace BundleVersionAndroid
{
    public class LoadBundleVersionFromWWW : MonoBehaviour
    {
		private static LoadBundleVersionFromWWW intance;
		public static LoadBundleVersionFromWWW Instance
		{
			get
			{
				if(intance == null)
				{
					GameObject newObj = new GameObject("SINGLETONE_LoadBundleVersionFromWWW");
					intance = newObj.AddComponent<LoadBundleVersionFromWWW>();
				}
				
				return intance;
			}
		}
		
		private bool internetConnectionIsOff = false;
		public bool InternetConnectionIsOff
		{
			get
			{
				return internetConnectionIsOff;
			}
		}
		
		private string url = "";		
		private string bundleVersion = "";
		public string BundleVersion
		{
			get
			{
				return bundleVersion;
			}
		}
		
		private string error = "";
		public string Error
		{
			get
			{
				return error;
			}
		}
		
		public bool LoadedSucsessful()
		{
			if(BundleVersion.Length > 0 && Error.Length == 0) return true;
			return false;
		}
		
		public bool ErrorGot()
		{
			if(BundleVersion.Length == 0 && Error.Length > 0) return true;
			return false;
		}
        
		public void LoadFromUrl(string _URL)
		{
			url = _URL;
			
			// Only the first call starts a request; later calls just overwrite url, which the
			// running coroutine has already read.
			if(loadStarted == false)
			{
				loadStarted = true;
				StartCoroutine(GetStringFromUrl());
			}
		}
        
		private bool loadStarted = false;
		private IEnumerator GetStringFromUrl()
        {
            WWW www = new WWW(url);
            yield return www;
			
            if (www.error == null)
			{
				// Strips newlines and spaces at both ends only.
				bundleVersion = www.text.Trim('\n', ' ');
                Debug.Log("Bundle version from internet: " + bundleVersion);
			}
			else if(www.error.Contains("Could not resolve host"))
			{
				// Offline leaves both bundleVersion and error empty, so neither poll returns true.
				internetConnectionIsOff = true;
			}
			else
            	error = www.error;
        }
    }
}
