using UnityEngine;

namespace Assets._Scripts.Game
{
    /// <summary>
    /// The crab that cheers every point.
    /// </summary>
    public class C_Krab : MonoBehaviour
    {
        public void f_KrabGol()
        {
            GetComponent<Animator>().Play("gol");
        }
    }
}
