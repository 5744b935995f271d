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

        void Enable() { }

        void Disable() { }

        public bool CloseTo(Vector3 pos)
        {
            return false;
        }
    }
}
