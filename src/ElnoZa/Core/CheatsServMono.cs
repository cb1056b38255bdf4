/*
 * Per-frame driver that creates the unlock detector in Start and forwards every Update to it.
 */
using UnityEngine;

namespace ElnoZa.Core
{
    public class CheatsServMono : MonoBehaviour
    {
        private CheatsUnlockerServ _cheatsUnlocker;

        private void Start()
        {
            this._cheatsUnlocker = new CheatsUnlockerServ();
        }

        private void Update()
        {
            this._cheatsUnlocker.Update();
        }
    }
}
