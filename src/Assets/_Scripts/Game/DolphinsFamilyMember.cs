/*
 * Runs one team's players, which share a static member list used by the static AddSkill and
 * RemoveSkill. Awake makes the team computer-driven in single mode, and a coroutine then grants
 * Power and Hide skills to every member at random intervals. On each catch, IsHoax is rolled
 * against the static Probability, and base.CatchBall uses it to either drop the ball or keep the
 * rally going. PepasFamilyMember.CatchBall lowers Probability by difficulty, and a pass inside
 * this team raises it again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;
using Assets._Scripts.All.CrossSetings;
using Assets._Scripts.Game.Ui;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Assets._Scripts.Game
{
    public class DolphinsFamilyMember : Player
    {
        private static List<DolphinsFamilyMember> _familyMembers
            = new List<DolphinsFamilyMember>();
        public static float Probability = 0.95f;
        [SerializeField]
        private Animator _animator;
        public static bool HasBall;
        private bool _lockCatchAnim;
        public Animator schelk_effect;

        protected override void Awake()
        {
            // Logic must be set here, before ComputerLogica runs, because both the coroutine start
            // and the RedyGo setter check it; in single mode every RedyGo write on this team is
            // ignored.
            Logic = MenuSetings.IsSingle ? Logic.Computer : Logic.Player;

            base.Awake();

            if (Logic == Logic.Computer)
                ComputerLogica();

            _familyMembers.Add(this);
        }

        protected override void OnDestroy()
        {
            // Destroying any member clears the flag and swaps in an empty shared list; members
            // created later register themselves again in Awake.
            HasBall = false;
            _familyMembers = new List<DolphinsFamilyMember>();
            base.OnDestroy();
        }
        public override void Hoax(Ball ball)
        {
            // HasBall is true only while the shared HoaxType is Infinity.
            HasBall = HoaxType == HoaxType.Infinity;
            // The receiver comes from Some() over the members other than this one.
            var member = _familyMembers.Where(p => p != this).ToList().Some();
            IsHoax = false;
            Count++;
            // The roll also decides below whether the teammate is marked Active.
            member.IsHoax = Random.Range(0f,1f) < Probability;
            if (member.IsHoax)
            {
                member.State = PlayerState.Active;
            }

            // Count is shared by both teams and is incremented before the test, so in UnderFour
            // mode the third pass since the last BallToEnemy sends the ball across instead.
            if (MenuSetings.UnderFour && Count >= 3)
            {
                member.RedyGo = true;
                BallToEnemy(ball);
            }
            else
            {
                ball.Flight(member);
                // After a pass inside the team, later catches almost never fail (0.995) until the
                // other team catches and resets Probability.
                Probability = 0.995f;
            }
        }
        public override void ComputerLogica()
        {
            if (Logic == Logic.Computer)
                StartCoroutine(_ComputerLogica());
        }

        public override void PlayCatchAnim()
        {
            // The lock stops a second Catch play before the ball arrives; CatchBall clears it.
            if (_lockCatchAnim) return;

            _animator.Play(AnimationState.Catch.ToString());
            _lockCatchAnim = true;
        }

        public override void BallSelect()
        {
            _animator.Play(AnimationState.Active.ToString());
            State = PlayerState.Active;

            // Only a human-controlled member deselects its teammates.
            if (Logic != Logic.Player) return;
            foreach (var member in _familyMembers.Where(p => p.State == PlayerState.Active && p != this))
            {
                member.UnSelect();
            }
        }

        public override void Select()
        {
            // Arming happens only for a human player, and only while the Infinity hoax flag is
            // set.
            if (Logic == Logic.Player && HasBall) RedyGo = true;
            BallSelect();
        }

        public override void UnSelect()
        {
            _animator.Play(AnimationState.Idle.ToString());
            State = PlayerState.NonActive;
        }

        public override void CatchBall(Ball ball, params Ball.Efects[] efcts)
        {
            _effect.Play("волны");
            HasBall = HoaxType == HoaxType.Infinity;
            // A catch here clears the other team's HasBall flag.
            PepasFamilyMember.HasBall = false;
            // Catch is played only if PlayCatchAnim has not already played it, and the lock is
            // then cleared for the next ball.
            if (!_lockCatchAnim)
            {
                _animator.Play(AnimationState.Catch.ToString());
            }

            _lockCatchAnim = false;

            // Example: with Probability 0.85, a roll of 0.9 gives false, and base.CatchBall then
            // drops the ball.
            IsHoax = Random.Range(0f, 1f) < Probability;

            if (IsHoax)
            {
                State = PlayerState.Active;
                schelk_effect.Play("schelk_effect");
                C_SoundController.f_PlaySound("del" + Random.Range(1, 4));
            }
            else
            {  
                // On a miss, the player who last caught the ball plays "joy". Random.Range(1, 4)
                // on ints gives 1 to 3.
                if (VolleyballController._whoSubmit != null)
                {
                    VolleyballController._whoSubmit.transform.GetComponent<Animator>().Play("joy");
                    C_SoundController.f_PlaySoundLang("good");
                    C_SoundController.f_PlaySound("missball");
                }
            }
            base.CatchBall(ball, efcts);
           // The catcher is recorded after the base logic runs, so it becomes the previous catcher
           // for the next CatchBall.
           VolleyballController._whoSubmit = this;
        }

        public override void BallFall(Ball ball)
        {
            _animator.Play(AnimationState.Fall.ToString());
            base.BallFall(ball);
        }

        protected override void ResetSkills()
        {
            if (Logic == Logic.Player)
            {
                foreach (var efct in Efects)
                {
                    // Before the list is cleared, each held effect is reset on UI skill button
                    // group 2.
                    UiSkillButton.ResetSkill(2, efct);
                }
            }
            base.ResetSkills();
        }

        /// <summary>
        /// Effects are added to every member. Power also arms them, although the setter ignores
        /// computer members.
        /// </summary>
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

        private IEnumerator _ComputerLogica()
        {
            // Power fires 5 to 10 s apart and Hide 10 to 20 s apart, checked once per frame.
            // Example: at Time.time 3 with a roll of 7, Power fires at 10.
            var tPowerTime = Random.Range(5f, 10f) + Time.time;
            var tHideTime = Random.Range(10f, 20f) + Time.time;
            while (true)
            {
                if (tPowerTime <= Time.time)
                {
                    AddSkill(Ball.Efects.Power);
                    tPowerTime = Random.Range(5f, 10f) + Time.time;
                }

                if (tHideTime <= Time.time)
                {
                    AddSkill(Ball.Efects.Hide);
                    tHideTime = Random.Range(10f, 20f) + Time.time;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Names are passed through ToString, so they must match the Animator state names.
        /// </summary>
        private enum AnimationState
        {
            Idle,
            Active,
            Catch,
            Fall
        }
    }
}
