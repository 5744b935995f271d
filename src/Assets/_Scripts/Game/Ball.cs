using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Assets._Scripts.Game
{
    /// <summary>
    /// Flies in an arc to a player's TargetPos and hands itself to that player, or falls.
    /// </summary>
    public class Ball : MonoBehaviour
    {
        public enum Efects
        {
            Power,
            Hide,
            Tracker
        }

        /// <summary>
        /// Seconds in the air, long enough for a person to click the receiver.
        /// </summary>
        const float FlightTime = 2.5f;
        const float PowerFlightTime = 1.5f;
        const float FallTime = 0.5f;
        /// <summary>
        /// How long before landing the receiver starts its catch animation.
        /// </summary>
        const float CatchAnimLead = 0.3f;
        /// <summary>
        /// How far the top of the arc rises above the straight line between its ends.
        /// </summary>
        const float ArcHeight = 5f;

        public Animator Animator;
        public SpriteRenderer _shadow;
        [SerializeField]
        private PosHelper _posHelper;
        private SpriteRenderer _sprite;
        private bool _isPaused;

        /// <summary>
        /// Setting it stops any flight or fall.
        /// </summary>
        public Vector3 Position
        {
            get { return transform.position; }
            set
            {
                StopAllCoroutines();
                transform.position = value;
            }
        }

        void Awake()
        {
            _sprite = GetComponent<SpriteRenderer>();
        }

        public void Flight(Player target, params Efects[] efects)
        {
            var start = transform.position;
            var end = target.TargetPos.position;
            var time = efects.Contains(Efects.Power) ? PowerFlightTime : FlightTime;
            var catchAnim = false;
            _sprite.enabled = !efects.Contains(Efects.Hide);
            if (efects.Contains(Efects.Tracker))
            {
                _posHelper.SetInPos(end, time);
            }
            Move(time, p =>
            {
                transform.position = Vector3.Lerp(start, end, p) + new Vector3(0, 4 * ArcHeight * p * (1 - p));
                if (!catchAnim && p >= 1 - CatchAnimLead / time)
                {
                    catchAnim = true;
                    target.PlayCatchAnim();
                }
            }, () =>
            {
                _sprite.enabled = true;
                target.CatchBall(this, efects);
            });
        }

        public void Fall(Vector3 pos, Action onFall)
        {
            var start = transform.position;
            Move(FallTime, p => transform.position = Vector3.Lerp(start, pos, p), onFall);
        }

        public void Pause()
        {
            _isPaused = true;
        }

        public void Restore()
        {
            _isPaused = false;
        }

        private void Move(float time, Action<float> step, Action onEnd)
        {
            StopAllCoroutines();
            StartCoroutine(_Move(time, step, onEnd));
        }

        /// <summary>
        /// Calls step with the share of time gone, from just above 0 to 1, frame by frame while not
        /// paused, then onEnd.
        /// </summary>
        private IEnumerator _Move(float time, Action<float> step, Action onEnd)
        {
            for (var elapsed = 0f; elapsed < time;)
            {
                yield return null;
                if (_isPaused) continue;
                elapsed = Math.Min(time, elapsed + Time.deltaTime);
                step(elapsed / time);
            }
            onEnd();
        }
    }
}
