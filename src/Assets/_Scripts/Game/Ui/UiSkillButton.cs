/*
 * Skill buttons that charge over _time seconds and then toggle one effect for one side. Each
 * instance registers in the static Buttons list so ResetSkill can find a button by player and
 * effect and restart its charge. While charging, the fill image grows and the button is not
 * interactable. Once full, Enable switches the skill on, with looping particles and the skill
 * added to that side's family, or off, killing the tween and removing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using Random = System.Random;

namespace Assets._Scripts.Game.Ui
{
    public class UiSkillButton : MonoBehaviour
    {
        #region static members

        private static readonly List<UiSkillButton> Buttons = new List<UiSkillButton>();

        #endregion

        public Image SkillImage;

        public Button SkillButton;
        public ParticleSystem ParticleSystem;
        public Ball.Efects Efect;

        [SerializeField]
        private float _time;
        public int Player;


        private bool _isSelecteble;
        private bool _isActive;

        private DG.Tweening.Sequence _sequence;

        void Awake()
        {
            Buttons.Add(this);
        }

        public void OnDestroy()
        {
            // Clear empties the list for every button, not only this one.
            Buttons.Clear();
        }

        void Start()
        {
            Reset();
        }

        void Reset()
        {
            SkillButton.interactable = false;
            SkillImage.fillAmount = 0;
            StartCoroutine(_Timer());
            _sequence.Kill();
            ParticleSystem.Stop();
        }

        public static void ResetSkill(int player, Ball.Efects efect)
        {
            // SingleOrDefault throws if two buttons share the same player and effect.
            var button = Buttons.SingleOrDefault(b => b.Player == player && efect == b.Efect);
            if (button != null)
            {
                button.Reset();
                // _isActive is cleared after Reset so the next Enable turns the skill on again.
                button._isActive = false;
            }
        }

        public void Enable()
        {
            if (!_isSelecteble) return;
            if (_isActive)
            {
                _isActive = !_isActive;
                _sequence.Kill();
                ParticleSystem.Stop();
                // Player 1 maps to PepasFamilyMember; any other value maps to
                // DolphinsFamilyMember.
                if (Player == 1)
                {
                    PepasFamilyMember.RemoveSkill(Efect);
                }
                else
                {
                    DolphinsFamilyMember.RemoveSkill(Efect);
                }
            }
            else
            {
                _isActive = !_isActive;
                ParticleSystem.Play();
                if (Player == 1)
                {
                    PepasFamilyMember.AddSkill(Efect);
                }
                else
                {
                    DolphinsFamilyMember.AddSkill(Efect);
                }
                // The sequence walks the particles around the corners of the rectangle ±79 by ±69,
                // one second per side. SetLoops(-1) repeats the four-second circuit until Kill.
                ParticleSystem.transform.localPosition = new Vector3(-79, -69);
                _sequence = DOTween.Sequence();
                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3(-79,  69), 1.0F));
                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3( 79,  69), 1.0F));
                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3( 79, -69), 1.0F));
                _sequence.Append(ParticleSystem.transform.DOLocalMove(new Vector3(-79, -69), 1.0F));
                _sequence.SetLoops(-1);
            }
        }
        IEnumerator _Timer()
        {
            var startTime = Time.time;
            var time = startTime + _time;
            while (Time.time < time)
            {
                // Fill is elapsed / _time. With _time 10 and 4 s elapsed this gives 0.4. The loop
                // ends before reaching 1, so the line after it sets it exactly.
                SkillImage.fillAmount = 1F / _time * (Time.time - startTime);
                yield return null;
            }
            SkillImage.fillAmount = 1F;
            // Enable starts to respond only once this first charge completes.
            SkillButton.interactable = _isSelecteble = true;
        }
    }
}
