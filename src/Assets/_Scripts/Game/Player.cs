/*
 * Provides the shared base for both teams. Static state (Players, HoaxType, Count and the last
 * targets) is common to every instance. CatchBall chooses between dropping the ball, passing to a
 * teammate through the subclass Hoax, and sending it across with BallToEnemy. BallToEnemy picks a
 * target on the other team, flies the ball with the striker's effects, disarms everyone, resets
 * the striking team's skills and may show the tutorial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract.Interfaces;
using Assets._Scripts.All.CrossSetings;
using Assets._Scripts.All.UI;
using DG.Tweening;
using UnityEngine;

namespace Assets._Scripts.Game
{
    public abstract class Player : MonoBehaviour, ISelectable
    {
        /// <summary>
        /// Raised from the fall-completion callback of Ball.Fall, with the falling player as
        /// sender.
        /// </summary>
        public static event EventHandler OnBallFall;

        protected List<Ball.Efects> Efects = new List<Ball.Efects>();
        /// <summary>
        /// Shared by both teams; Nan marks that no pass chain is running.
        /// </summary>
        protected static HoaxType HoaxType = HoaxType.Nan;
        protected static List<Player> Players = new List<Player>();
        public Logic Logic;
        public PlayerState State;
        public bool IsHoax;
        public Transform TargetPos;
        public Transform FallPos;
        public Animator _effect;
        private bool _redyGo;
        /// <summary>
        /// Counts passes since the last send across; both teams share it.
        /// </summary>
        protected static  int Count;

        /// <summary>
        /// Each team's last target is kept and passed back to f_EliminatingRandom on that team's
        /// next send.
        /// </summary>
        private static DolphinsFamilyMember _lastTargetDelph = null;
        private static PepasFamilyMember _lastTargetPepas = null;
        public abstract void Hoax(Ball ball);
        public abstract void Select();
        public abstract void UnSelect();
        public abstract void PlayCatchAnim();
        public abstract void BallSelect();

        /// <summary>
        /// Computer players ignore writes; BallToEnemy clears the field directly so they are
        /// disarmed too.
        /// </summary>
        public bool RedyGo
        {
            get { return _redyGo; }
            set
            {
                if (Logic == Logic.Computer) return;
                _redyGo = value;
            }
        }

        protected virtual void Awake()
        {
            Players.Add(this);
        }

        protected virtual void OnDestroy()
        {
            // Destroying any player resets the shared counter and registry.
            Count = 0;
            Players = new List<Player>();
        }

        public virtual void ComputerLogica()
        {
        }

        public virtual void CatchBall(Ball ball, params Ball.Efects[] efcts)
        {
            // In order: under UnderFour an armed catcher sends across; under Infinity an armed
            // catcher sends, otherwise it passes; else Random.Range(0, 4) on ints sends one time
            // in four and passes otherwise.
            if (IsHoax)
            {
                ball.Animator.Play("rebound");
                if (MenuSetings.UnderFour && RedyGo)
                {
                    IsHoax = false;
                    BallToEnemy(ball);
                    HoaxType = HoaxType.Nan;
                }
                else if (HoaxType == HoaxType.Infinity)
                {
                    if (RedyGo)
                    {
                        IsHoax = false;
                        BallToEnemy(ball);
                        HoaxType = HoaxType.Nan;
                    }
                    else Hoax(ball);
                }
                else if (UnityEngine.Random.Range(0, 4) == 0)
                {
                    IsHoax = false;
                    BallToEnemy(ball);
                    HoaxType = HoaxType.Nan;
                }
                else
                {
                    Hoax(ball);
                }
            }
            else
            {
                // A failed catch drops the ball and ends the pass chain.
                BallFall(ball);
                HoaxType = HoaxType.Nan;
            }
        }

        public virtual void BallFall(Ball ball)
        {
            ball.Fall(FallPos.position, () => { OnBallFall?.Invoke(this, null); });
        }

        protected virtual void ResetSkills()
        {
            Efects.Clear();
        }

        protected void AddSkills(params Ball.Efects[] efcts)
        {
            // A null array is ignored, and effects already held are not added twice.
            if (efcts == null) return;
            foreach (var efct in efcts)
            {
                if (Efects.Contains(efct))
                {
                    
                    continue;
                } 
                Efects.Add(efct);
            }
        }

        protected void RemoveSkills(params Ball.Efects[] efcts)
        {
            // Each listed effect is removed once if present; a null array is ignored.
            if (efcts == null) return;
            foreach (var efct in efcts)
            {
                if (!Efects.Contains(efct))
                {
                    continue;
                }
                Efects.Remove(efct);
            }
        }

        protected void BallToEnemy(Ball ball)
        {
            // The striker is deselected first, and the pass chain is reset before the flight.
            UnSelect();
            Count = 0;
            HoaxType = HoaxType.Nan;

            Player target;
            IEnumerable<Player> members;

            // Every non-dolphin player is cast to PepasFamilyMember, so the opponent list is only
            // valid with exactly two teams.
            if (this is DolphinsFamilyMember)
            {
                var opponentPlayers = Players.Where(p => !(p is DolphinsFamilyMember)).ToList();
                List<PepasFamilyMember> opponents = new List<PepasFamilyMember>();
                foreach (Player ep in opponentPlayers)
                {
                   opponents.Add((PepasFamilyMember)ep);
                }
                target = C_ElimnateRandom<PepasFamilyMember>.f_EliminatingRandom(_lastTargetPepas, opponents);
                _lastTargetPepas = (PepasFamilyMember)target;
               

                members = Players.Where(p => p is DolphinsFamilyMember);
                // Dolphins always add Tracker; the other team adds it only outside single mode.
                Efects.Add(Ball.Efects.Tracker);
            }
            else
            {
                if(!MenuSetings.IsSingle) Efects.Add(Ball.Efects.Tracker);
                var opponentPlayers = Players.Where(p => !(p is PepasFamilyMember)).ToList();
                List<DolphinsFamilyMember> opponents = new List<DolphinsFamilyMember>();
                foreach (Player dp in opponentPlayers)
                {
                   opponents.Add((DolphinsFamilyMember)dp);
                }
                target = C_ElimnateRandom<DolphinsFamilyMember>.f_EliminatingRandom(_lastTargetDelph, opponents);
                _lastTargetDelph = (DolphinsFamilyMember)target;
                members = Players.Where(p => p is PepasFamilyMember);
            }

            // The target's own CatchBall sets IsHoax again on arrival.
            target.IsHoax = false;
            // The effects are copied to an array before ResetSkills below clears the list,
            // including the Tracker just added.
            ball.Flight(target, Efects.ToArray());

            foreach (var player in Players)
            {
                // Writes the field directly to bypass the setter's computer check.
                player._redyGo = false;
                
            }

            // The deferred query runs here over the striking team.
            foreach (var member in members)
            {
                member.ResetSkills();
            }

            // An existing firstHit key turns the first-hit tutorial off.
            if (PlayerPrefs.HasKey("firstHit"))
            {
                VolleyballController.Instance.isFirsHit = false;
            }

            if (VolleyballController.Instance.isFirsHit)
            {
                VolleyballController.Instance._tutor.f_ActiveTutor(target);
            }
        }
    }
}
