using ElnoZa.Cinema;
using UnityEngine;

namespace PhotonForAndroid
{
    /// <summary>
    /// How far a finger slid this frame, in percent of the shorter screen side, so the same slide
    /// turns the view alike on every resolution.
    /// </summary>
    public static class IndependentSlide
    {
        public static float X_SpeedDependent(Touch touch)
        {
            return touch.deltaPosition.x / ScreenPercentage.PersentToPX_f(1);
        }

        public static float Y_SpeedDependent(Touch touch)
        {
            return touch.deltaPosition.y / ScreenPercentage.PersentToPX_f(1);
        }
    }
}
