using UnityEngine;

namespace Assets._Scripts.All.Abstract {
    public abstract class GameController : MonoBehaviour  {
        /// <summary>
        /// Static, so it is shared by every controller and reset to Menu by each Awake.
        /// </summary>
        public static GameState _state;
        public Transform _Interface;
        #region Abstract Methods

        /// <summary>
        /// Методы, выполняемые в начале Start()
        /// </summary>
        protected abstract void GameStart();

        /// <summary>
        /// Инициализация кнопок
        /// </summary>
        protected abstract void ButtonInitor();

        /// <summary>
        /// Инициализация объектов, выделяемых в игре
        /// </summary>
        protected abstract void SelectebleInit();

        /// <summary>
        /// Инициализация игры
        /// </summary>
        protected abstract void GameInitor();

        /// <summary>
        /// Инициализация всех плагинов
        /// </summary>
        protected abstract void PlaginInitor();

        #endregion

        #region Overrided

        /// <summary>
        /// Buttons and selectables are set up before game init so it can rely on them.
        /// </summary>
        private void Awake() {
            _state = GameState.Menu;
            ButtonInitor();
            SelectebleInit();
            GameInitor();
        }

        /// <summary>
        /// Start runs after every Awake, so GameStart sees objects initialised by other components.
        /// </summary>
        private void Start() {
            GameStart();

            try {
                // A plugin failure is only logged, so the game keeps running without it.
                PlaginInitor();
            }
            catch(System.Exception ex)
            {
                Debug.LogError("GameController PlaginInitor Exception " + ex.Message);
            }
        }
        #endregion
    }
}
