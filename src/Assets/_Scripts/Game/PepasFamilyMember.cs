/*
 * Runs the human-controlled team, whose members share a static list used by AddSkill and
 * RemoveSkill. Select shows the effect and arms RedyGo. CatchBall drops the ball unless the
 * catcher is armed, so a member must be selected before the ball reaches it. Each catch also sets
 * the other team's catch Probability by difficulty. Hoax passes the ball to a teammate unless
 * UnderFour and the pass count force a send across.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets._Scripts.All;
using Assets._Scripts.All.CrossSetings;
using Assets._Scripts.All.UI;
using Assets._Scripts.Game.Ui;
using Assets._Scripts.Menu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


namespace Assets._Scripts.Game
{
    public class PepasFamilyMember : Player
    {
        private static List<PepasFamilyMember> _familyMembers
            = new List<PepasFamilyMember>();

        [SerializeField]
        private Animator _animator;

        [SerializeField] public SpriteRenderer _selectAnimator;

        private bool _lockCatchAnim;
        public static bool HasBall;
        public Animator schelk_effect;

        /// <summary>
        /// Logic is fixed before Awake, so the RedyGo setter always accepts writes on this team.
        /// </summary>
        public PepasFamilyMember() => Logic = Logic.Player;

        protected override void Awake()
        {
            base.Awake();
            _familyMembers.Add(this);
        }

        protected override void OnDestroy()
        {
            HasBall = false;
            // Any member's destruction empties the shared list and clears HasBall.
            _familyMembers = new List<PepasFamilyMember>();
            base.OnDestroy();
        }

   

        public override void Hoax(Ball ball)
        {
            HasBall = HoaxType == HoaxType.Infinity;
            var member = _familyMembers.Where(p => p != this).ToList().Some();
            IsHoax = false;

            Count++;
            // Count is shared and incremented before the test, so under UnderFour the third pass
            // goes straight across.
            if (MenuSetings.UnderFour && Count >= 3)
            {
                print("dsaosdngonadgonas[odgn");
                RedyGo = true;
                BallToEnemy(ball);
            }
            else
            {
                // The teammate is always flagged, but its CatchBall still drops the ball unless it
                // is armed.
                member.IsHoax = true;
                ball.Flight(member);
            }
        }

        /// <summary>
        /// Disarms and hides the selection effect without changing State.
        /// </summary>
        public void f_EffectDeActivate()
        {
            RedyGo = false;
            _effect.gameObject.SetActive(false);
        }

        public override void ComputerLogica()
        {
            // The coroutine ends at once, so no computer play exists for this team.
            StartCoroutine(_ComputerLogica());
        }

        public override void PlayCatchAnim()
        {
            if (_lockCatchAnim) return;

            _animator.Play(AnimationState.Catch.ToString());
            _lockCatchAnim = true;
        }

        public override void BallSelect()
        {
            _animator.Play(AnimationState.Active.ToString());

            // Other active members are deselected before this one is marked Active, so it is never
            // among them.
            foreach (var member in _familyMembers.Where(p => p.State == PlayerState.Active && p != this))
            {
                member.UnSelect();
            }

            State = PlayerState.Active;
        }

        public override void Select()
        {
            // Selecting any member closes the tutorial if it is showing.
            if (VolleyballController.Instance._tutor.gameObject.activeSelf)
            {
                VolleyballController.Instance._tutor.f_DeActiveTutor();
            }

            // The effect stays visible while the member is armed; UnSelect hides it.
            _effect.gameObject.SetActive(true);
            RedyGo = true;
            BallSelect();
        }

        public override void UnSelect()
        {
            _effect.gameObject.SetActive(false);
            // The idle animation is delayed by 1 s so the current animation can finish. It is
            // skipped when a Select has made the member active again within that second.
            Feature.Invoke(1f, () => { if (State == PlayerState.NonActive) _animator.Play(AnimationState.Idle.ToString()); });
            State = PlayerState.NonActive;
        }

        public override void CatchBall(Ball ball, params Ball.Efects[] efcts)
        {
            // These values feed the other team's next IsHoax rolls: 0.55 on easy, 0.85 otherwise.
            if (MenuController.isEasy)
            {
                DolphinsFamilyMember.Probability = 0.55f;
            }
            else
            {
                DolphinsFamilyMember.Probability = 0.85f;
            }

            HasBall = HoaxType == HoaxType.Infinity;
            DolphinsFamilyMember.HasBall = false;
            if (!_lockCatchAnim)
            {
                _animator.Play(AnimationState.Catch.ToString());
            }

            _lockCatchAnim = false;

            // An unarmed catcher always drops the ball. The previous catcher's first child
            // animator reacts, and _whoSubmit is left unchanged.
            if (!RedyGo)
            {
                BallFall(ball);
                if (VolleyballController._whoSubmit != null)
                {

                    VolleyballController._whoSubmit.transform.GetChild(0).GetComponent<Animator>().Play("прыжок");
                    C_SoundController.f_PlaySound("delw" + Random.Range(1, 4));
                    C_SoundController.f_PlaySound("missball");
                    C_SoundController.f_PlaySoundLang("again");
                }
                  
                return;
            }
            else
            {
                schelk_effect.Play("schelk_effect");
                C_SoundController.f_PlaySound("gip" + Random.Range(1, 4));
                // A fresh rally (HoaxType Nan) picks HoaxType from int 0 or 1 and sets IsHoax, so
                // base.CatchBall takes the rebound path. Otherwise IsHoax keeps its earlier value,
                // such as the one set by a teammate's Hoax.
                if (HoaxType == HoaxType.Nan)
                {
                    HoaxType = (HoaxType) Random.Range(0, 2);
                    IsHoax = true;
                }

                VolleyballController._whoSubmit = this;

                base.CatchBall(ball, efcts);
            }
        }

        protected override void ResetSkills()
        {
            // Each held effect is reset on UI skill button group 1.
            foreach (var efct in Efects)
            {
                UiSkillButton.ResetSkill(1, efct);
            }
            base.ResetSkills();
        }

        public static void AddSkill(Ball.Efects efect)
        {
            foreach (var member in _familyMembers)
            {
                member.AddSkills(efect);
            }

            if (efect == Ball.Efects.Power)
            {
                foreach (var member in _familyMembers)
                {
                    member.RedyGo = true;
                }
            }
        }

        public static void RemoveSkill(Ball.Efects efect)
        {
            foreach (var member in _familyMembers)
            {
                member.RemoveSkills(efect);
            }

            if (efect == Ball.Efects.Power)
            {
                foreach (var member in _familyMembers)
                {
                    member.RedyGo = false;
                }
            }
        }

        public override void BallFall(Ball ball)
        {
            _animator.Play(AnimationState.Fall.ToString());
            base.BallFall(ball);
        }
        /// <summary>
        /// Yields nothing.
        /// </summary>
        private IEnumerator _ComputerLogica()
        {
            yield break;
        }

        private enum AnimationState
        {
            Idle,
            Active,
            Catch,
            Fall
        }
    }
}
