using Assets._Scripts.All;
using Assets._Scripts.Game.Code;
using Assets._Scripts.Menu;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Assets._Scripts.All.Abstract;
using System;
using CrossSetings = Assets._Scripts.All.CrossSetings;

namespace Assets._Scripts.Game.Panels
{
    public class PausePanel : Panel
    {
        public Text ScoreText;
        public Image PlayRestartButton;
        public Sprite[] ButtonSprites;
        /// <summary>
        /// Disables the sender's collider so it cannot be pressed again while the panel is open.
        /// The OnHide handler turns it back on.
        /// </summary>
        public void ShowPanel(Collider2D sender)
        {
            sender.enabled = false;
            Action onHide = () => sender.enabled = true;
            // The removal handler reads onHide when it runs, so it takes out both handlers.
            onHide += () => OnHide -= onHide;
            OnHide += onHide;
            ScoreText.text = VolleyballController.Instance.Score.ToString(CrossSetings.MenuSetings.IsSingle ? Score.Parameters.Single : Score.Parameters.Multiple);
            // Sprite 0 is shown after a win and sprite 1 during an ordinary pause.
            PlayRestartButton.sprite = VolleyballController.Instance.Score.IsWin ? ButtonSprites[0] : ButtonSprites[1];
            // Stops the ball. The controller's OnHide handler restores it.
            VolleyballController.Instance.GameEnable(false);
            base.ShowPanel();
        }
        public void OnMenu_ButtonClick()
        {
            // The state is set before the load so the reloaded scene starts in menu mode.
            GameController._state = GameState.Menu;
            MenuController.IsGame = false;
            ManagerGoogle.Instance.HideSmallBanner();
            ManagerGoogle.Instance.ShowFullscreenBanner();
            SceneManager.LoadScene(CrossSetings.Scens.Game.ToString());
        }
        public void OnPlayRestart_ButtonClick()
        {

            #region PLAY
            // Restart after a win. The high first serve is re-armed and both scores are zeroed,
            // and each setter fires OnScoreChange so the UI refreshes. Win effects are stopped,
            // the ball and shadow that Win hid are shown again, and the first serve comes.
            if (VolleyballController.Instance.Score.IsWin)
            {
                VolleyballController.isFirstStart = true;
                HidePanel();
                GameController._state = GameState.Game;
                VolleyballController.Instance.Score.FirstPlayer = 0;
                VolleyballController.Instance.Score.SecondPlayer = 0;
                MenuController.Instance._clouds.f_ReturnToStartPos();
                MenuController.Instance._clouds.f_Start();
                for (int i = 0; i < VolleyballController.Instance._effects.transform.childCount; i++)
                {
                    VolleyballController.Instance._effects.transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
                }
                VolleyballController.Instance.Interface.Ball.gameObject.SetActive(true);
                VolleyballController.Instance.Interface.Ball._shadow.enabled = true;
                VolleyballController.Instance.InitBall(this, EventArgs.Empty);
            }
            #endregion
            else
            {
                HidePanel();
            }
        }

    }
}
