using UnityEngine;

namespace HeistGame
{
    /// <summary>
    /// Holds the heist being played, across scene loads.
    /// </summary>
    public class HeistManager : MonoBehaviour
    {
        public static HeistManager instance;

        public Heist currentHeist = new Heist();

        void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
