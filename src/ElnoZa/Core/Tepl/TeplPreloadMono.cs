/*
 * Preload subclass that adds nothing to the base Start beyond its own scene path.
 */
using ElnoZa.Core;

namespace ElnoZa.Core.Tepl
{
    public class TeplPreloadMono : PreloadBaseMono
    {
        protected override string NextScenePath => "TODO-SCENE-PATH/TODO-SCENE-NAME";

        protected override void Start()
        {
            base.Start();
        }
    }
}
