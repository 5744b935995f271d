using UnityEngine;

namespace Assets._Scripts.Game
{
    /// <summary>
    /// The first-hit hint: it points at the player who has to be clicked, until the first click.
    /// </summary>
    public class C_Tuturial : MonoBehaviour
    {
        public void f_ActiveTutor(Player target)
        {
            transform.position = target.transform.position;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Saves "firstHit", so the hint is never shown again.
        /// </summary>
        public void f_DeActiveTutor()
        {
            gameObject.SetActive(false);
            PlayerPrefs.SetInt("firstHit", 1);
            PlayerPrefs.Save();
        }
    }
}
