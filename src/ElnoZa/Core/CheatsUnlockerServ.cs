/*
 * Detects a secret touch pattern. The screen is split into four quadrants, and tapping them in the
 * order held by _sequence, with no gap longer than half a second, raises the model's
 * ActionUnlocked. Each tap is first checked for timing, then mapped to a quadrant, then matched
 * against the next expected step.
 */
using UnityEngine;

namespace ElnoZa.Core
{
    public class CheatsUnlockerServ
    {
        public enum Area
        {
            None,
            BottomLeft,
            UpperLeft,
            UpperRight,
            BottomRight
        }

        private readonly CheatsModl _model;

        private const float SequenceSpeedSeconds = 0.5f;
        /// <summary>
        /// Three full clockwise laps of the four corners, 12 taps in total.
        /// </summary>
        private readonly Area[] _sequence = new Area[]
        {
            Area.BottomLeft,
            Area.UpperLeft,
            Area.UpperRight,
            Area.BottomRight,
            Area.BottomLeft,
            Area.UpperLeft,
            Area.UpperRight,
            Area.BottomRight,
            Area.BottomLeft,
            Area.UpperLeft,
            Area.UpperRight,
            Area.BottomRight,
        };
        /// <summary>
        /// Index of the next expected step in _sequence; 0 means no run is in progress.
        /// </summary>
        private int _sequenceIndex;
        private float _lastTouchTime;

        public CheatsUnlockerServ()
        {
            this._model = CheatsModl.Singleton;
        }
        
        public void Update()
        {
            this.UpdateMobile();
        }

        private void OnTouchArea(Area area)
        {
            if (this._sequence[this._sequenceIndex] == area)
            {
                this._sequenceIndex++;
                if (this._sequenceIndex == this._sequence.Length)
                {
                    // Resets before invoking, so the pattern can be entered again from the start.
                    this._sequenceIndex = 0;
                    this._model.ActionUnlocked?.Invoke();
                }
            }
            else
            {
                // A wrong tap is not counted as step one. Example: a BottomLeft tap that arrives
                // out of order resets the index to 0, and another BottomLeft is then needed.
                this._sequenceIndex = 0;
            }
        }

        private void UpdateEditor()
        {
            if (!Input.GetMouseButtonDown(0))
                return;

            if (!this.CheckSpeed())
                return;
            
            this.OnTouchPixel(Input.mousePosition.x, Input.mousePosition.y);
        }

        private void UpdateMobile()
        {
            // Frames with no touch, or with more than one finger down, are ignored entirely.
            if(Input.touches.Length == 0 
               || Input.touches.Length > 1)
                return;

            // CheckSpeed runs before the Began filter. Every frame a single finger stays down
            // therefore refreshes _lastTouchTime, so the half-second gap is measured from when the
            // previous finger was last seen, not from its tap.
            if (!this.CheckSpeed())
                return;

            var touch = Input.touches[0];
            if (touch.phase != TouchPhase.Began)
                return;
            
            this.OnTouchPixel(touch.position.x, touch.position.y);
        }

        private bool CheckSpeed()
        {
            // The gap is only checked once a run has started, so the first tap always passes.
            // Example: the last touch was at 10.0 and the next one comes at 10.6, a gap of 0.6 >
            // 0.5. The run resets and this tap is discarded, though it still restarts the timer.
            if (this._sequenceIndex != 0
                && Time.time - this._lastTouchTime > SequenceSpeedSeconds)
            {
                this._sequenceIndex = 0;
                this._lastTouchTime = Time.time;
                return false;
            }

            this._lastTouchTime = Time.time;
            
            return true;
        }
        
        private void OnTouchPixel(float x, float y)
        {
            // Unity screen y grows upward from the bottom, so y below half the height is a bottom
            // quadrant. Points exactly on a midline go to the right or upper side.
            if (x < Screen.width / 2f)
            {
                this.OnTouchArea(y < Screen.height / 2f ? Area.BottomLeft : Area.UpperLeft);
            }
            else
            {
                this.OnTouchArea(y < Screen.height / 2f ? Area.BottomRight : Area.UpperRight);
            }
        }
    }
}
