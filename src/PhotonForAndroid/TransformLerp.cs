using UnityEngine;

namespace PhotonForAndroid
{
    /// <summary>
    /// Keeps the last position and rotation received for another player's avatar and eases the
    /// avatar toward them.
    /// </summary>
    public class TransformLerp
    {
        public float lerpSpeed = 10f;

        Vector3 position;
        Quaternion rotation;
        bool stateReceived = false;
        bool placed = false;

        public void SetState(Vector3 _position, Vector3 _eulerAngles)
        {
            position = _position;
            rotation = Quaternion.Euler(_eulerAngles);
            stateReceived = true;
        }

        public void LerpProcessing(Transform _transform)
        {
            if (!stateReceived)
                return;

            // The avatar waits parked far off-scene, so the first state puts it straight there.
            if (!placed)
            {
                placed = true;
                _transform.position = position;
                _transform.rotation = rotation;
                return;
            }

            _transform.position = Vector3.Lerp(_transform.position, position, lerpSpeed * Time.deltaTime);
            _transform.rotation = Quaternion.Slerp(_transform.rotation, rotation, lerpSpeed * Time.deltaTime);
        }
    }
}
