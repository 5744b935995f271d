using DG.Tweening;
using UnityEngine;

namespace Assets._Scripts.All.UI
{
    /// <summary>
    /// A title that bobs up and down on a looping tween.
    /// </summary>
    public class C_Text : MonoBehaviour
    {
        /// <summary>
        /// Set while the pause panel is open; the panel also pauses the tween.
        /// </summary>
        public bool isPause;

        const float Height = 0.2f;
        const float Period = 1f;

        void Start()
        {
            var pos = transform.localPosition;
            DOTween.Sequence()
                .Append(transform.DOLocalMove(pos + new Vector3(0, Height), Period / 2))
                .Append(transform.DOLocalMove(pos, Period / 2))
                .SetLoops(-1);
        }
    }
}
