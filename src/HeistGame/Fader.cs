using UnityEngine;
using UnityEngine.UI;

namespace HeistGame
{
    /// <summary>
    /// Fades its Image to black (direction 1) or back (direction -1) over a second.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class Fader : MonoBehaviour
    {
        public float fadeSpeed = 1f;

        private int fadeDirection;
        private float alpha;

        public void BeginFade(int direction)
        {
            Debug.Log(direction > 0 ? "Fading out" : "Fading in");
            fadeDirection = direction;
        }

        void Update()
        {
            alpha = Mathf.Clamp01(alpha + fadeDirection * fadeSpeed * Time.deltaTime);
            GetComponent<Image>().color = new Color(0, 0, 0, alpha);
        }
    }
}
