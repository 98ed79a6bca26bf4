/*
 * Fills the landing screen's stat widgets once, when Start runs: the avatar sprite from the saved
 * character index, level and XP text from EXPManager, and the account balance, accuracy, success
 * rate and level progress from PlayerStatsManager. Each rate is shown both as a radial fill from 0
 * to 1 and as a rounded percentage. Each section runs only when its manager singleton exists.
 * MoreApps opens an external store page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using HeistGame;

internal class LandingScreenPlayerStats : MonoBehaviour
{
    public Image Character;
    /// <summary>
    /// Indexed by the saved Selected_Character value, which must be less than the array length.
    /// </summary>
    public Sprite[] characterAvatars;
    public Text offshoreAccount;

    [Header("Level and XP")]
    public Text LevelText;
    public Text XPText;
    public Image XPCircle;

    [Header("SuccessRate")]
    public Text successPercentage;
    public Image successCircle;

    [Header("Accuracy")]
    public Text accuracyPercentage;
    public Image accuracyCircle;

    /// <summary>
    /// Ratios from 0 to 1, used directly as Image fill amounts.
    /// </summary>
    private float accuracyRate;
    private float successRate;
    private float currentLevelProgress;
    

    void Start()
    {

        if (characterAvatars.Length > 0)
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so the first avatar is
            // the fallback.
            Character.sprite = characterAvatars[PlayerPrefs.GetInt("Selected_Character")];
        }

        if (EXPManager.instance)
        {
            LevelText.text = "LVL : " + EXPManager.instance.CurrentLevel;
            XPText.text = "XP: " + EXPManager.instance.CurrentXP + "/" + EXPManager.instance.LevelUpXP;
        }

        if (PlayerStatsManager.instance)
        {
            offshoreAccount.text = PlayerStatsManager.instance.playerStats.offShoreAccount.ToString();
            Debug.Log(PlayerStatsManager.instance.playerStats.bulletHits);
            Debug.Log(PlayerStatsManager.instance.playerStats.bulletsFired);
            if (PlayerStatsManager.instance.playerStats.bulletsFired != 0)
            {
                // The cast to float stops integer division from truncating; for example, 7 hits
                // from 9 shots gives 0.777…, shown as 78 %.
                accuracyRate = (float)PlayerStatsManager.instance.playerStats.bulletHits / PlayerStatsManager.instance.playerStats.bulletsFired;

            }
            else
            {
                accuracyRate = 0;
            }
            accuracyCircle.fillAmount = accuracyRate;
            accuracyPercentage.text = System.Math.Round((accuracyRate * 100), 0).ToString() + " %";

            // Attempts are raised to at least the completion count and saved, keeping the ratio at
            // most 1; for example, 3 completes with 2 attempts becomes 3 of 3, shown as 100 %.
            if (PlayerStatsManager.instance.playerStats.heistAttempts < PlayerStatsManager.instance.playerStats.heistCompletes)
            {
                PlayerStatsManager.instance.playerStats.heistAttempts = PlayerStatsManager.instance.playerStats.heistCompletes;
                PlayerStatsManager.instance.SaveDBData();
            }

            if (PlayerStatsManager.instance.playerStats.heistAttempts != 0)
            {
                successRate = (float)PlayerStatsManager.instance.playerStats.heistCompletes / PlayerStatsManager.instance.playerStats.heistAttempts;
            }
            else
            {
                successRate = 0;
            }
            successCircle.fillAmount = successRate;
            successPercentage.text = System.Math.Round((successRate * 100), 0).ToString() + " %";


            if (EXPManager.instance)
            {
                // Progress toward the next level; for example, 150 of 200 XP fills three quarters
                // of the circle.
                currentLevelProgress = (float)EXPManager.instance.CurrentXP / EXPManager.instance.LevelUpXP;
                XPCircle.fillAmount = currentLevelProgress;
            }
        }
    }

    public void MoreApps()
    {
        Application.OpenURL("https://apps.example/store/dev?id=0000000000000000000&hl=en");
    }

}
