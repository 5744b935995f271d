using System.Collections.Generic;
using UnityEngine;

namespace Assets._Scripts.All.UI
{
    /// <summary>
    /// Clouds drifting sideways behind the game; each child of this object is a cloud.
    /// </summary>
    public class C_Clouds : MonoBehaviour
    {
        /// <summary>
        /// Units per second.
        /// </summary>
        const float Speed = 0.3f;

        /// <summary>
        /// Width of a cloud's lane, centred on its start: past the right end it comes back at the left.
        /// </summary>
        const float Range = 20f;

        readonly List<Vector3> _startPositions = new List<Vector3>();
        bool _isMoving;

        void Awake()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                _startPositions.Add(transform.GetChild(i).localPosition);
            }
        }

        public void f_Start()
        {
            _isMoving = true;
        }

        public void f_ReturnToStartPos()
        {
            _isMoving = false;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).localPosition = _startPositions[i];
            }
        }

        void Update()
        {
            if (!_isMoving) return;
            for (int i = 0; i < transform.childCount; i++)
            {
                var cloud = transform.GetChild(i);
                var x = cloud.localPosition.x + Speed * Time.deltaTime;
                if (x > _startPositions[i].x + Range / 2) x -= Range;
                cloud.localPosition = new Vector3(x, cloud.localPosition.y, cloud.localPosition.z);
            }
        }
    }
}
