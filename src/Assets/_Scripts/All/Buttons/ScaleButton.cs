/*
 * Shrinks the button slightly while the pointer is over it and eases it back on exit, using
 * coroutines that stop as soon as MouseOverLock no longer matches their direction.
 */
using Assets._Scripts.All.Abstract;
using System.Collections;
using UnityEngine;

namespace Assets._Scripts.All.Buttons {
    public class ScaleButton : Abstract.Button {

        /// <summary>
        /// Смещение при масштабировании
        /// </summary>
        Vector3 _scleOffset;

        /// <summary>
        /// Начальный маштаб
        /// </summary>
        Vector3 _startScale;

        ///частота смены маштабирования
        const int Speed = 3;

        void Start() {
            // The offset is a tenth of the starting x and y scale, with z left at zero, so a
            // (1,1,1) button eases toward (0.9,0.9,1) on hover.
            _scleOffset = new Vector3(0.1f * transform.localScale.x, 0.1f * transform.localScale.y);
            _startScale = transform.localScale;
        }

        protected override IEnumerator _OnMouseOver() {
            var outScale = _startScale - _scleOffset;
            while(Vector3.Distance(transform.localScale, outScale) > .01f) {
                if(!MouseOverLock)
                    yield break;
                // Each frame closes Speed*deltaTime of the remaining gap, about 5% at 60 fps, so
                // the loop ends within 0.01 of the target instead of reaching it exactly.
                transform.localScale = Vector3.Lerp(transform.localScale, outScale, Speed * Time.deltaTime);
                yield return null;
            }
        }


        protected override IEnumerator _OnMouseExit() {
            var inScale = _startScale;
            while(Vector3.Distance(transform.localScale, inScale) > .01f) {
                if(MouseOverLock)
                    yield break;
                transform.localScale = Vector3.Lerp(transform.localScale, inScale, Speed * Time.deltaTime);
                yield return null;
            }
        }
    }
}
