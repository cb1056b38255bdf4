using UnityEngine;

namespace Photon.Chat.UtilityScripts
{
    /// <summary>
    /// Simple mono to automate removal of a GameObject on Start. Useful when testing out things with placeholders automatically spawned.
    /// </summary>
    public class OnStartDelete : MonoBehaviour
    {
        private void Start()
        {
            // Destroy takes effect at the end of this frame, not immediately.
            Destroy(gameObject);
        }
    }
}
