/*
 * Holds scene references for both teams, the ball, the pause and win panels, the score text and
 * the camera; all are assigned in the Inspector.
 */
using Assets._Scripts.All.Abstract;
using Assets._Scripts.Game.Panels;
using UnityEngine;
using UnityEngine.UI;
using Button = Assets._Scripts.All.Abstract.Button;

namespace Assets._Scripts.Game
{
    internal class Interface : MonoBehaviour
    {
        public DolphinsFamilyMember[] Dolphins;
        public PepasFamilyMember[] PepasFamily;
        public Ball Ball;

        public Button PauseButton;
        public PausePanel PausePanel;
        public WinPanel WinPanel;

        public Text UiScoreText;

        public Camera MainCamera;
    }
}
