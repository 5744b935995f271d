/*
 * Shows the final score, fades it out over one second with DOTween inside a Feature.Invoke call
 * with 1, then hides the text and opens the pause panel with the pause button's collider, where a
 * won score shows the restart sprite.
 */
using Assets._Scripts.All;
using Assets._Scripts.Game.Code;
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets._Scripts.All.Abstract;
using DG.Tweening;
using CrossSetings = Assets._Scripts.All.CrossSetings;
namespace Assets._Scripts.Game.Panels
{
    class WinPanel : Panel
    {
        public Text Text;
        public override void ShowPanel()
        {
            Text.enabled = true;
            // Alpha is reset to 1 because the previous fade left it at 0.
            Text.color = new Color(Text.color.r, Text.color.g, Text.color.b, 1);
            Text.text = VolleyballController.Instance.Score.ToString(CrossSetings.MenuSetings.IsSingle ? Score.Parameters.Single : Score.Parameters.Multiple);
            Feature.Invoke(1, () =>
            {
                Text.DOFade(0, 1).OnComplete(() =>
                {
                    Text.enabled = false;
                    VolleyballController.Instance.Interface.PausePanel.ShowPanel(VolleyballController.Instance.Interface.PauseButton.GetComponent<Collider2D>()); });
            });
        }
    }
}
