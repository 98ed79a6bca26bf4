using UnityEngine;
using System.Collections;

public class UITween3D : MonoBehaviour {

    public GameObject mainPanel;

    /// <summary>
    /// Disables The MainPanel after a certain delay
    /// </summary>
    /// <param name="delay"></param>
    public void DisableMainPanelAfterDelay( float delay)
    {
        // The coroutine runs on this component, so if this object is disabled before the delay
        // ends, the panel is not hidden.
        StartCoroutine(DisableGameObjectAfterDelay(mainPanel, delay));
    }
    #region Private
    /// <summary>
    /// Disables a given game object with a given delay
    /// </summary>
    /// <param name="target"></param>
    /// <param name="delay"></param>
    /// <returns></returns>
    private IEnumerator DisableGameObjectAfterDelay(GameObject target, float delay)
    {
        yield return new WaitForSeconds(delay);
        target.SetActive(false);
    }
    #endregion
}
