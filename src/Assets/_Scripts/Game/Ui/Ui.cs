/*
 * Keeps the in-game score label in step with the controller's Score: Start writes it once and then
 * subscribes for changes, and DolphinSkisl is shown only in multiplayer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets._Scripts.All;
using Assets._Scripts.Game.Code;
using CrossSetings = Assets._Scripts.All.CrossSetings;
namespace Assets._Scripts.Game.Ui
{
    class Ui : MonoBehaviour
    {
        public GameObject DolphinSkisl;
        void Start()
        {
            ScoreUpdate(VolleyballController.Instance.Score);
            VolleyballController.Instance.Score.OnScoreChange += ScoreUpdate;
            DolphinSkisl.SetActive(!CrossSetings.MenuSetings.IsSingle);
        }

        private void ScoreUpdate(Score score)
        {
            VolleyballController.Instance.Interface.UiScoreText.text = score.ToString(CrossSetings.MenuSetings.IsSingle ? Score.Parameters.Single : Score.Parameters.Multiple);
        }
    }
}
