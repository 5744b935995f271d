using System;
using Assets._Scripts.All.Abstract;
using Assets._Scripts.All.CrossSetings;
using Assets._Scripts.All.UI;
using Assets._Scripts.Game;
using UnityEngine.SceneManagement;

namespace Assets._Scripts.Menu
{
    /// <summary>
    /// The menu of the game scene. Play reloads the scene with IsGame set, and the reloaded scene
    /// then starts the match and hides the menu, whose root is _Interface.
    /// </summary>
    public class MenuController : GameController
    {
        public static MenuController Instance;
        /// <summary>
        /// Static, so the choice outlives the scene reload.
        /// </summary>
        public static bool IsGame;
        public static bool isEasy;

        public C_Clouds _clouds;
        public C_Text _text;

        protected override void GameStart()
        {
            if (!IsGame) return;
            _state = GameState.Game;
            _Interface.gameObject.SetActive(false);
            _clouds.f_Start();
            VolleyballController.Instance.InitBall(this, EventArgs.Empty);
        }

        protected override void ButtonInitor()
        {
        }

        protected override void SelectebleInit()
        {
        }

        protected override void GameInitor()
        {
            Instance = this;
        }

        protected override void PlaginInitor()
        {
        }

        /// <summary>
        /// Dolphins read IsSingle in Awake, so the scene is reloaded after it is set.
        /// </summary>
        public void OnPlay_ButtonClick(bool single)
        {
            MenuSetings.IsSingle = single;
            IsGame = true;
            SceneManager.LoadScene(Scens.Game.ToString());
        }

        public void OnEasy_ButtonClick(bool easy)
        {
            isEasy = easy;
        }

        public void OnUnderFour_ButtonClick(bool underFour)
        {
            MenuSetings.UnderFour = underFour;
        }
    }
}
