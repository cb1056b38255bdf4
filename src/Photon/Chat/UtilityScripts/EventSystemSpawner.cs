using UnityEngine;
using UnityEngine.EventSystems;

namespace Photon.Chat.UtilityScripts
{
    /// <summary>
    /// Simple mono to automate spawning of an EventSytem object to make your scene ready for the use of Unity's UI
    /// </summary>
    public class EventSystemSpawner : MonoBehaviour
    {
        private void Start()
        {
            // Skips creation when any EventSystem already exists, so a scene's own one is kept.
            // The added module handles pointer, keyboard and touch input.
            if (FindObjectOfType<EventSystem>() == null)
            {
                GameObject eventSystem = new GameObject("EventSystem");
                eventSystem.AddComponent<EventSystem>();
                eventSystem.AddComponent<StandaloneInputModule>();
            }
        }
    }
}
