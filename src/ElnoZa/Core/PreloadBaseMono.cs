/*
 * Base for preload scenes. On Start it turns off vsync, sets the target frame rate to the platform
 * default (-1), and then loads the scene path that the subclass supplies.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElnoZa.Core
{
    public abstract class PreloadBaseMono : MonoBehaviour
    {
        protected abstract string NextScenePath { get; }
        
        protected virtual void Start()
        {
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = -1;
            
            this.StartCoroutine(this.LoadSceneWithDelay());
        }

        private IEnumerator LoadSceneWithDelay()
        {
            // Waits one frame, so subclass Start code placed after base.Start runs before the
            // scene switches.
            yield return null;
            SceneManager.LoadScene(this.NextScenePath);
        }
    }
}
