using System;
using System.Collections;
using UnityEngine;

namespace Assets._Scripts.All.Abstract
{
    /// <summary>
    /// A button on a collider: hover starts _OnMouseOver, leaving starts _OnMouseExit, and a click
    /// raises OnClick.
    /// </summary>
    public abstract class Button : MonoBehaviour
    {
        /// <summary>
        /// True while the pointer is over the button.
        /// </summary>
        protected bool MouseOverLock;

        public event Action OnClick;

        protected abstract IEnumerator _OnMouseOver();

        protected abstract IEnumerator _OnMouseExit();

        void OnMouseEnter()
        {
            MouseOverLock = true;
            StartCoroutine(_OnMouseOver());
        }

        void OnMouseExit()
        {
            MouseOverLock = false;
            StartCoroutine(_OnMouseExit());
        }

        void OnMouseUpAsButton()
        {
            if (OnClick != null) OnClick();
        }
    }
}
