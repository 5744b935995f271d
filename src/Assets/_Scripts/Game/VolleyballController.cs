/*
 * Runs a volleyball match by overriding GameController's setup hooks. It owns the shared Score,
 * serves the ball, awards a point when Player.OnBallFall fires, and ends the match through Win.
 * GameInitor publishes Instance and a fresh Score and wires the pause panel to pause and resume
 * the ball and text tweens. Each frame Update runs selection, moves the camera after a high ball
 * and handles the back key.
 */
using Assets._Scripts.All;
using Assets._Scripts.All.Abstract;
using Assets._Scripts.Game.Code;
using Assets._Scripts.Menu;
using DG.Tweening;

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using CrossSetings = Assets._Scripts.All.CrossSetings;

namespace Assets._Scripts.Game
{
    class VolleyballController : GameController
    {
        #region static members

        public static VolleyballController Instance;
        public Score Score;
        SelectSelecteble<Player> _selecteble; 
        Interface _interface;
        float _upper;

        public Interface Interface
        {
            get
            {
                // Unity's bool test is false for a null or destroyed component, so either case
                // fetches it again.
                if (!_interface)
                {
                    _interface = _Interface.GetComponent<Interface>();
                }
                return _interface;
            }
        }
        #endregion

        public static Player _whoSubmit;
        /// <summary>
        /// Set true at start and by a restart after a win, so that serve begins at y 7; InitBall
        /// clears it after that serve.
        /// </summary>
        public static bool isFirstStart; // first ball start position
        public C_Krab _krab;
        private Action a;
        protected override void GameInitor()
        {
            #region THIS
            if (PlayerPrefs.HasKey("firstHit"))
            {
                isFirsHit = false;
            }
            isFirstStart = true;
            Instance = this;
            Score = new Score();
            // Player.OnBallFall is static, so OnDestroy unsubscribes to stop InitBall running on a
            // destroyed controller.
            Player.OnBallFall += InitBall;
            Interface.PausePanel.OnOpen += () =>
            {
                MenuController.Instance._text.isPause = true;
                MenuController.Instance._text.transform.DOPause();
            };
            Interface.PausePanel.OnHide += () =>
            {
                GameEnable(true);
                MenuController.Instance._text.isPause = false;
                MenuController.Instance._text.transform.DOPlay();
            };
            #endregion
            // With the camera centred at y 0, the negated bottom edge is the top edge: a bottom of
            // -5 gives _upper 5.
            _upper = -Interface.MainCamera.ScreenToWorldPoint(Vector3.zero).y;
        }

        public GameObject _effects;
        public C_Tuturial _tutor;
        public bool isFirsHit;

        void Win()
        {
            #region WIN_CONDITION
            // Celebration particles play only when the first player has more points.
            if (Score.FirstPlayer > Score.SecondPlayer)
            {
                for (int i = 0; i < _effects.transform.childCount; i++)
                {
                    _effects.transform.GetChild(i).GetComponent<ParticleSystem>().Play();
                }
            }
            Interface.Ball.gameObject.SetActive(false);
            Interface.Ball._shadow.enabled = false;
            Interface.WinPanel.ShowPanel();
            C_SoundController.f_PlaySound("count");
            #endregion
        }
        void OnDestroy()
        {
            Instance = null;
            Score = new Score();
            Player.OnBallFall -= InitBall;
        }

        void Update()
        {
            _selecteble.Select();
            CameraBallFollow();
            #region BACK_BUTTON_PROCESSING
            //PHONE BACK BUTTON
            if (Input.GetKeyDown(KeyCode.Escape) && _state == GameState.Game)
            {
                // Escape reloads the Game scene only during play, once per press.
                Application.LoadLevel(CrossSetings.Scens.Game.ToString());
            }
            #endregion
        }
        
        protected override void GameStart()
        {
            // Multiplayer leaves the dolphins' states alone; single player sets each of them
            // Active.
            if (!CrossSetings.MenuSetings.IsSingle) return;
            #region ACTIVATE_ONLY_FIRST
            foreach (DolphinsFamilyMember item in Interface.Dolphins)
            {
                item.State = PlayerState.Active;
            }
            #endregion
        }
        protected override void ButtonInitor()
        {
            // Passing the button's collider lets PausePanel disable it while open and re-enable it
            // on hide.
            Interface.PauseButton.OnClick += () => Interface.PausePanel.ShowPanel(Interface.PauseButton.GetComponent<Collider2D>());
        }

        protected override void SelectebleInit()
        {
            _selecteble = new SelectSelecteble<Player>();
        }
        
        protected override void PlaginInitor()
        {

        }
        
        private void CameraBallFollow()
        {
            Vector3 pos = new Vector3(0, 0, -10);
            // The camera follows the ball only above _upper and otherwise drifts back to y 0, each
            // frame moving 0.5 * deltaTime of the gap.
            if (Interface.Ball.transform.position.y > _upper)
            {
                pos = new Vector3(0, Interface.Ball.transform.position.y, -10);
            }
            Interface.MainCamera.transform.position = Vector3.Lerp(Interface.MainCamera.transform.position, pos, 0.5f * Time.deltaTime);
        }

        public void GameEnable(bool enable)
        {
            if (enable)
                Interface.Ball.Restore();
            else
                Interface.Ball.Pause();
        }

        public void InitBall(object sender, EventArgs eventArgs)
        {
            #region INIT_BALL
            DolphinsFamilyMember.Probability = 0.995f;
            _whoSubmit = null;
            // A PepasFamilyMember sender gives the point to the second player and a
            // DolphinsFamilyMember sender to the first. Any other sender, such as the pause panel
            // on restart, scores nobody. The ++ goes through the setter, so going from 4 to 5
            // refreshes the UI and then IsWin ends the match.
            if (sender is PepasFamilyMember) 
            {
                Score.SecondPlayer++;
                _krab.f_KrabGol();
            }
            else if(sender is DolphinsFamilyMember)
            {
                Score.FirstPlayer++;
                _krab.f_KrabGol();
            }
            if (Score.IsWin)
            {
                Win();
            }
            else
            {
                #region start_ball_position
                if (!isFirstStart)
                {
                    Interface.Ball.Position = new Vector3(0, 0, 1);
                }
                else
                {
                    Interface.Ball.Position = new Vector3(0, 7, 1);
                    isFirstStart = false;
                }
                #endregion
                Interface.Ball.transform.localScale = Vector3.one;
                // The serve goes through Feature.Invoke with 0. Pepas players are added and then
                // filtered out, so Feature.Some chooses only among the remaining players.
                Feature.Invoke(0, () =>
                {
                    var players = Interface.Dolphins.Cast<Player>().ToList();
                    players.AddRange(Interface.PepasFamily);
                    var receivers = players.Where(p => !(p is PepasFamilyMember)).ToList();
                    Interface.Ball.Flight(Feature.Some(receivers));
                });
            }
            #endregion
        }
    }
}
