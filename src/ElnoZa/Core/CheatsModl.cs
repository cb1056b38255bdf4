/*
 * Holds the shared cheat state as a lazily created singleton with a test-ads flag and two
 * callbacks. Both flag setters notify ActionTestAdsEnabled after the change. ActionUnlocked is
 * only stored here and is raised by the unlock sequence detector.
 */
using System;

namespace ElnoZa.Core
{
    public class CheatsModl
    {
        private static CheatsModl _singleton;
        public static CheatsModl Singleton => _singleton ?? (_singleton = new CheatsModl());

        public Action ActionTestAdsEnabled { get; set; }
        public bool TestAdsEnabled { get; private set; }

        public void TestAdsEnabledToggle()
        {
            this.TestAdsEnabled = !this.TestAdsEnabled;
            
            this.ActionTestAdsEnabled?.Invoke();
        }
        
        public void TestAdsEnabledInit(bool isEnabled)
        {
            this.TestAdsEnabled = isEnabled;
            
            this.ActionTestAdsEnabled?.Invoke();
        }
        
        public Action ActionUnlocked { get; set; }
    }
}
