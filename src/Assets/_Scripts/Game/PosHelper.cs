using Assets._Scripts.All;
using UnityEngine;

namespace Assets._Scripts.Game
{
    class PosHelper : MonoBehaviour
    {
        /// <summary>
        /// Turns the helper on, moves it to pos, then passes Disable to Feature.Invoke with onTime.
        /// </summary>
        public void SetInPos(Vector3 pos, float onTime)
        {
            Enable();
            transform.position = pos;
            Feature.Invoke(onTime, Disable);
        }

        /// <summary>
        /// How near a position must be to count as close to the helper.
        /// </summary>
        const float Tolerance = 0.1f;

        void Enable() { gameObject.SetActive(true); }

        void Disable() { gameObject.SetActive(false); }

        public bool CloseTo(Vector3 pos)
        {
            return Vector3.Distance(transform.position, pos) < Tolerance;
        }
    }
}
