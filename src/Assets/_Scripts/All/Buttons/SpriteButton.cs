/*
 * Shows SelectButtonSprite on hover and restores the sprite the renderer started with on exit;
 * both coroutines finish immediately.
 */
using System.Collections;
using UnityEngine;

namespace Assets._Scripts.All.Buttons
{
    class SpriteButton : Abstract.Button
    {
        public Sprite SelectButtonSprite;

        Sprite _buttonSprite;

        private SpriteRenderer _spriteRenderer;

        private void Start()
        {
            _spriteRenderer = GetComponent<SpriteRenderer>();
            // Cached once so exit can restore it; a SpriteRenderer must be on the same object.
            _buttonSprite = _spriteRenderer.sprite;
        }

        protected override IEnumerator _OnMouseExit()
        {
            _spriteRenderer.sprite = _buttonSprite;
            yield break;
        }

        protected override IEnumerator _OnMouseOver()
        {
            _spriteRenderer.sprite = SelectButtonSprite;
            yield break;
            
        }
    }
}
