using UnityEngine;
using System.Collections;

using HeistGame;

/// <summary>
/// Manages the Gameplay perspetives like pausing, unpausing the game progress 
/// </summary>
class GameplayMechanics : MonoBehaviour {

    public static GameplayMechanics instance;

    public GameObject pausePanel;

    void Awake()
    {
        // The latest instance that wakes replaces any earlier one.
        instance = this;
    }

    /// <summary>
    /// Pauses the Game state through the timescale pause it
    /// </summary>
    public void PauseGame()
    {
        // Without a pause panel, the game is neither paused nor resumed.
        if (pausePanel)
        {
            // A timeScale of 0 also stops WaitForSeconds coroutines until ResumeGame runs.
            Time.timeScale = 0;
            pausePanel.SetActive(true);
        }
    }
    /// <summary>
    /// Ressumes the normal time to continue the game left state
    /// </summary>
    public void ResumeGame()
    {
        if (pausePanel)
        {
            Time.timeScale = 1;
            pausePanel.SetActive(false);
        }
    }

    public void HeistComplete()
    {
        StartCoroutine(HeistClearRoutine());
    }

    IEnumerator HeistClearRoutine()
    {
        // Fade out, show the loading panel under cover of the fade, then fade back in before
        // loading; each step takes one second.
        HesitGameSetter.instance.fader.BeginFade(1);

        // This waits in scaled time, so it stalls if the game is paused.
        yield return new WaitForSeconds(1);

        HesitGameSetter.instance.LoadingPanel.SetActive(true);
        HesitGameSetter.instance.fader.BeginFade(-1);
        yield return new WaitForSeconds(1);

        // If no scene manager exists, the game stays on the loading panel.
        if (GameSceneManager.instance)
        {
            GameSceneManager.instance.LoadSceneAsync("missionComplete");
        }
    }

    public void PlayerDeath()
    {
        StartCoroutine(PlayerDeathRoutine());
    }

    IEnumerator PlayerDeathRoutine()
    {
        HesitGameSetter.instance.fader.BeginFade(1);

        yield return new WaitForSeconds(1);

        HesitGameSetter.instance.LoadingPanel.SetActive(true);
        HesitGameSetter.instance.fader.BeginFade(-1);
        yield return new WaitForSeconds(1);

        if (GameSceneManager.instance)
        {
            // This uses the same fade and load sequence as a completed heist, but loads the failed
            // scene.
            GameSceneManager.instance.LoadSceneAsync("missionFailed");
        }
    }
}
