// Stand-in for Thinksquirrel's CameraShake (Thinksquirrel.Utilities.CameraShake): a camera shake that swings and dies down over a
// few shakes as frames pass, moving the camera's local position (or only its view offset, for CameraMatrix), then putting it back.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public enum ShakeType { CameraMatrix, LocalPosition }

        public ShakeType shakeType = ShakeType.CameraMatrix;
        public int numberOfShakes = 2;
        public Vector3 shakeAmount = new Vector3(1f, 1f, 0f);
        public float distance = 0.1f;
        public float speed = 50f;
        public float decay = 0.2f;

        Vector3 basePosition;
        bool moved;
        float phase, amplitude;
        int shakesDone;

        public bool isShaking { get; private set; }
        /// <summary>Where the shake has the view now, against its place at rest.</summary>
        public Vector3 offset { get; private set; }

        /// <summary>Starts a shake of the set distance (a shake under way is put back first).</summary>
        public void Shake()
        {
            if (isShaking) StopShaking();
            basePosition = transform.localPosition;
            phase = 0f; amplitude = distance; shakesDone = 0;
            isShaking = numberOfShakes > 0 && distance != 0f;
        }

        public void CancelShake() { if (isShaking) StopShaking(); }

        void Update()
        {
            if (!isShaking) return;
            phase += Time.deltaTime * speed;
            while (phase >= 1f) { phase -= 1f; shakesDone++; amplitude *= 1f - decay; }
            if (shakesDone >= numberOfShakes) { StopShaking(); return; }
            float swing = Mathf.Sin(phase * Mathf.PI * 2f) * amplitude;
            offset = new Vector3(shakeAmount.x * swing, shakeAmount.y * swing, shakeAmount.z * swing);
            // The kind is read as the shake goes (the game may set it just after starting one).
            if (shakeType == ShakeType.LocalPosition) { transform.localPosition = basePosition + offset; moved = true; }
            else if (moved) { transform.localPosition = basePosition; moved = false; }
        }

        void StopShaking()
        {
            isShaking = false;
            offset = Vector3.zero;
            if (moved) transform.localPosition = basePosition;
            moved = false;
        }

        void OnDisable() { if (isShaking) StopShaking(); }
    }
}
