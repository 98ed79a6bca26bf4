/*
 * Checks the safe house and menu screens: the ad placement logged per scene, the landing screen's
 * stats and what the next run saves, and the background music. It also covers the UI tween
 * helpers, the enemy's off-screen indicator and the heist objective text. Values are set, saved
 * with SaveDBData and read back through NextRun, which clears all but PlayerPrefs, or are read
 * from the captured log.
 */
using System.Linq;
using HeistGame;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ScreenTests : GameTest
{
    [Fact]
    public void SafeHouseShowsPlacement0OnceResultScenesShowPlacement1EveryTimeOthersOnlyLog()
    {
        Example.Load("safeHouse");
        Example.Load("safeHouse");
        Assert.Equal(1, Count("placement 0"));
        Example.Load("missionComplete");
        Example.Load("missionFailed");
        Example.Load("missionFailed");
        // Two safe house loads log placement 0 only once, while each result scene logs placement 1
        // on every load, three in all.
        Assert.Equal(3, Count("placement 1"));
        Example.Load("heistMap");
        Assert.Contains("Showing Adsss in: heistMap", Log);
        // There are four placement lines in all, 1 + 3, so the heistMap load logs no placement.
        Assert.Equal(4, Count("placement"));
    }

    [Fact]
    public void LandingScreenShowsTheSavedStatsAndRaisesAttemptsToCompletes()
    {
        Example.Load("safeHouse");
        // Character 1 is shown with the avatar1 sprite.
        PlayerPrefs.SetInt("Selected_Character", 1);
        PlayerStats stats = PlayerStatsManager.instance.playerStats;
        (stats.offShoreAccount, stats.LVL_Current, stats.XP_Current) = (5000, 3, 150);
        (stats.bulletsFired, stats.bulletHits, stats.heistAttempts, stats.heistCompletes) = (9, 7, 2, 3);
        PlayerStatsManager.instance.SaveDBData();
        NextRun();
        LandingScreenPlayerStats landing = Find<LandingScreenPlayerStats>();
        Assert.Equal("avatar1", landing.Character.sprite.name);
        Assert.Equal("5000", landing.offshoreAccount.text);
        Assert.Equal("LVL : 3", landing.LevelText.text);
        // The XP text gives 600 as the target at level 3, so 150 XP fills 150/600 = 0.25.
        Assert.Equal("XP: 150/600", landing.XPText.text);
        Assert.Equal(0.25f, landing.XPCircle.fillAmount);
        // Accuracy is 7 hits out of 9 shots, 77.8 %, shown rounded as 78.
        Assert.Equal("78 %", landing.accuracyPercentage.text);
        Assert.Equal(7f / 9, landing.accuracyCircle.fillAmount);
        // 3 completes out of 2 attempts would be 150 %; it is shown as 100 % with a full circle,
        // and the next run reads attempts raised to 3.
        Assert.Equal("100 %", landing.successPercentage.text);
        Assert.Equal(1, landing.successCircle.fillAmount);
        Assert.Equal(3, NextRun().heistAttempts);
    }

    [Fact]
    public void LandingScreenShowsZeroPercentWhenNothingWasFiredOrAttempted()
    {
        Example.Load("safeHouse");
        LandingScreenPlayerStats landing = Find<LandingScreenPlayerStats>();
        Assert.Equal("0 %", landing.accuracyPercentage.text);
        Assert.Equal("0 %", landing.successPercentage.text);
        Assert.Equal(0, landing.accuracyCircle.fillAmount);
        Assert.Equal(0, landing.successCircle.fillAmount);
    }

    [Fact]
    public void MoreAppsOpensTheStoreAddress()
    {
        Example.Load("safeHouse");
        Find<LandingScreenPlayerStats>().MoreApps();
        Assert.Contains("OpenURL: https://apps.example/store/dev?id=", Log);
    }

    [Fact]
    public void BackgroundMusicPlaysARandomClipOrLogsRedWithNone()
    {
        Example.Load("safeHouse");
        Assert.Matches("BGMusic plays theme[123]", Log);
        Example.Add<RandomBGMusicPlayer>("Silent", m => m.audioClips = new AudioClip[0]);
        // An empty clip array logs the red message through XDebug.LogRed, with the stars as its
        // decoration.
        Assert.Contains("<color=red>****** AudioClips Null for BGMusicPlayer ******</color>", Log);
    }

    static ActivateAnotherTweener Tweens()
    {
        ActivateAnotherTweener tweens = Example.Add<ActivateAnotherTweener>("Tweens", t =>
        {
            for (int i = 0; i < 3; i++)
            {
                // The tweens are added in pairs on one object, so rotationalTweens and
                // scalingTweens each list three, in that order.
                t.gameObject.AddComponent<TweenRotation>().to = new Vector3(0, 90, 0);
                t.gameObject.AddComponent<TweenScale>();
            }
        });
        Engine.Frame();
        return tweens;
    }

    [Fact]
    public void OnlyTheTweenAtTheIndexIsEnabledAndPlaysAndResetGoesBackToTheFirst()
    {
        ActivateAnotherTweener tweens = Tweens();
        tweens.EnableRotationalTweenOnIndex(1);
        Assert.Equal(new[] { false, true, false }, tweens.rotationalTweens.Select(t => t.enabled));
        Engine.Run(0.3f);
        // 0.3 seconds gives a factor near 0.3, and the object's rotation toward a yaw of 90 has
        // begun.
        Assert.InRange(tweens.rotationalTweens[1].tweenFactor, 0.3f, 0.35f);
        Assert.True(tweens.transform.localRotation.y > 0.1f);
        tweens.EnableScalingTweenOnIndexAndReset(2);
        Assert.Equal(new[] { false, false, true }, tweens.scalingTweens.Select(t => t.enabled));
        Engine.Run(0.55f);
        // About half a second later, the reset has switched back to the first scale tween alone.
        Assert.Equal(new[] { true, false, false }, tweens.scalingTweens.Select(t => t.enabled));
    }

    [Fact]
    public void TweenIndexOutOfRangeDisablesEveryTween()
    {
        ActivateAnotherTweener tweens = Tweens();
        // Indices run from 0 to 2, so 3 matches none and all three tweens are disabled.
        tweens.EnableScalingTweenOnIndex(3);
        Assert.DoesNotContain(tweens.scalingTweens, t => t.enabled);
    }

    [Fact]
    public void ChosenTweenersArePlayedForwardResetAndReenabledOnDisable()
    {
        ResetUITweeners panel = Example.Add<ResetUITweeners>("Panel", r => r.resetScaleTweeners = true);
        var child = new GameObject("Child");
        child.transform.parent = panel.transform;
        TweenScale scale = child.AddComponent<TweenScale>();
        scale.from = Vector3.zero;
        TweenColor color = child.AddComponent<TweenColor>();
        Engine.Run(1.1f);
        // After 1.1 seconds both tweens have run and disabled themselves.
        Assert.False(scale.enabled || color.enabled);
        panel.gameObject.SetActive(false);
        // Deactivating the panel re-enables and rewinds only the scale tween, which
        // resetScaleTweeners selects, back to its from scale of 0; the colour tween stays off.
        Assert.True(scale.enabled);
        Assert.Equal(0, scale.tweenFactor);
        Assert.Equal(0, scale.transform.localScale.x);
        Assert.False(color.enabled);
        panel.gameObject.SetActive(true);
        Engine.Run(0.5f);
        Assert.InRange(scale.transform.localScale.x, 0.45f, 0.55f);
    }

    [Fact]
    public void MainPanelIsHiddenAfterTheDelayUnlessThisObjectIsDeactivatedFirst()
    {
        UITween3D hides = Example.Add<UITween3D>("Hides", t => t.mainPanel = new GameObject("Panel"));
        UITween3D deactivated = Example.Add<UITween3D>("Deactivated", t => t.mainPanel = new GameObject("Kept"));
        hides.DisableMainPanelAfterDelay(1);
        deactivated.DisableMainPanelAfterDelay(1);
        // Deactivating this object before the delay ends keeps its panel shown.
        deactivated.gameObject.SetActive(false);
        Engine.Run(0.9f);
        Assert.True(hides.mainPanel.activeSelf);
        Engine.Run(0.2f);
        Assert.False(hides.mainPanel.activeSelf);
        Assert.True(deactivated.mainPanel.activeSelf);
    }

    [Fact]
    public void EnemyGetsItsIndicatorOnceWhenVisibleAndRemovesItsOwn()
    {
        Heist(false);
        EnemyAI enemy = Enemy(50);
        Engine.Frame();
        // The indicator id is 0, and the trigger child is gone once it has added the indicator.
        Assert.Equal(0, Greyman.OffScreenIndicator.instance.indicators[enemy.transform]);
        Assert.Empty(enemy.GetComponentsInChildren<OffScreenIndicatorTrigger>());
        enemy.GetComponent<OffScreenIndicatorDestroy>().RemoveIndicator();
        Engine.Frame();
        Assert.Empty(Greyman.OffScreenIndicator.instance.indicators);
        Assert.Equal(1, Count("ADDDIIINGGGN INDICATOR on:swat(Clone)"));
    }

    [Fact]
    public void WhatWasSavedIsWhatTheNextRunsLandingScreenShows()
    {
        Example.Load("safeHouse");
        PlayerStatsManager.instance.playerStats.offShoreAccount = 1234;
        PlayerStatsManager.instance.SaveDBData();
        // This change comes after the save and is never saved, so the next run still shows 1234.
        PlayerStatsManager.instance.playerStats.offShoreAccount = 9999;
        NextRun();
        Assert.Equal("1234", Find<LandingScreenPlayerStats>().offshoreAccount.text);
    }

    [Fact]
    public void ObjectiveAtAnIndexNamesLocationAmountAndTarget()
    {
        for (int i = 0; i < HeistsObjectivesDataSet.prefixes.Length; i++)
        {
            // The objective is the prefix, then the infix filled with location, amount and target,
            // then the postfix. Each must contain all three values, with the amount after a $.
            string objective = HeistsObjectivesDataSet.prefixes[i] + string.Format(HeistsObjectivesDataSet.infixes[i], "Harbor", 5000, "casino") + HeistsObjectivesDataSet.postfixes[i];
            Assert.Contains("Harbor", objective);
            Assert.Contains("$5000", objective);
            Assert.Contains("casino", objective);
        }
    }
}
