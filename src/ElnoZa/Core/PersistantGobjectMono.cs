/*
 * Keeps the GameObject it is attached to alive across scene loads.
 */
using UnityEngine;

namespace ElnoZa.Core
{
    public class PersistantGobjectMono : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
