/*
 * Posts a string as the form field "text" to a fixed report URL through a lazily created singleton
 * GameObject. Each Send starts its own coroutine, so requests may overlap. A failed post stores
 * the WWW error in Error, which otherwise keeps "NoError".
 */
using UnityEngine;
using System.Collections;

namespace BundleVersionAndroid
{
	public class SendErrorToWeb : MonoBehaviour
	{
		private string _phpURL = "http://reports.example/Unity/Cinema/CurrentBundleVersion/errorReport.php";
		public string Error = "NoError";

		private static SendErrorToWeb instance;
		public static SendErrorToWeb Instance
		{
			get
			{
				if(instance == null)
				{
					GameObject newObj = new GameObject("ErrorSenderWWW");
					instance = newObj.AddComponent<SendErrorToWeb>();
				}
				
				return instance;
			}
		}
		
		public void Send(string _stringToSend)
		{		
			StartCoroutine(Corotine_SendString(_stringToSend));
		}
		
		IEnumerator Corotine_SendString(string _stringToSend)
		{
			WWWForm formData = new WWWForm();
			formData.AddField( "text", _stringToSend );
			
			
			WWW www = new WWW(_phpURL, formData);
			yield return www;
			if (www.error != null)
			{
				Error = www.error;
				Debug.LogError(www.error);
			}
		}
	}
}
