using UnityEngine;
using Xunit;

// The battle of a stage.
public class BattleTests
{
    const string Panel = "Canvas/Panel/";
    const string Field = "Canvas/Panel/TextField/";
    const string Tower = "Tower_Base1_1(Clone)";

    [Fact]
    public void BattleOpensWithHeartsCoinsWavesLevelsAndLocks()
    {
        Play.Battle(1, 1, ("GameCoins", 500), ("TurretLevel6", 2), ("UnLockTurret1", 1));

        Assert.Equal("10", Play.Text(Panel + "Menu/heart/Text"));
        Assert.Equal("500", Play.Text(Panel + "Menu/coin/Text"));
        Assert.Equal("1 / 8", Play.Text(Panel + "Menu/WaveText"));
        string content = Panel + "ScrollView/Mask/Content/";
        Assert.Equal("Level:2", Play.Text(content + "Turret6/Image/Text"));
        Assert.False(Play.Shown(content + "Turret1/lock"));
        Assert.True(Play.Shown(content + "Turret2/lock"));
        Assert.False(Play.Shown(content + "Turret2/Image/Text"));
        Assert.True(Play.Shown("Stage/StageBase"));
    }

    [Fact]
    public void TurretInfoShowsTheUnlockCostAndUnlockingSpendsCoins()
    {
        // The unlock costs 3000, so 3500 leaves 500.
        Play.Battle(1, 1, ("GameCoins", 3500));
        Play.Run("send System UnlockButton 2");
        Assert.Equal("Cannon", Play.Text(Field + "name"));
        Assert.StartsWith("ATK    A", Play.Text(Field + "detail"));
        Assert.Equal("3000", Play.Text(Field + "button/cost/text"));

        Play.Run("send System PushInfoUnlock");
        Assert.Equal("500", Play.Text(Panel + "Menu/coin/Text"));
        // The unlock button hides, and the panel shows the summon cost of 70 instead.
        Assert.False(Play.Shown(Field + "button"));
        Assert.Equal("70", Play.Text(Field + "summonText/cost/text"));
        Assert.False(Play.Shown(Panel + "ScrollView/Mask/Content/Turret2/lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnLockTurret2"));

        Play.Run("send System HideInfo");
        Assert.False(Play.Shown(Panel + "TextField"));
    }

    [Fact]
    public void UnlockingWithTooFewCoinsShowsTheAlertWhichFadesAndSpendsNothing()
    {
        Play.Battle(1, 1, ("GameCoins", 500));
        // Turret 1 costs more than 500 to unlock, so the alert shows and nothing is spent or
        // saved.
        Play.Run("send System UnlockButton 1", "send System PushInfoUnlock");
        Assert.True(Play.Shown(Panel + "Information"));
        Assert.Equal("I don't have enough coins.", Play.Text(Panel + "Information/text"));
        Assert.Equal("500", Play.Text(Panel + "Menu/coin/Text"));
        Assert.Equal(0, PlayerPrefs.GetInt("UnLockTurret1"));

        // The alert fades within 1.1 seconds.
        Play.Wait(1.1f);
        Assert.False(Play.Shown(Panel + "Information"));
    }

    [Fact]
    public void CountdownThenWavesAndTheCounterMovesOnWhenAWaveIsCleared()
    {
        Play.Battle(1, 1);
        Play.Wait(1f);
        // The countdown shows 4 after one second and 1 after four. The first enemy only appears
        // once the count is hidden, between 4 and 6.2 seconds.
        Assert.Equal("4", Play.Text(Panel + "Count/Number"));
        Play.Wait(3f);
        Assert.Equal("1", Play.Text(Panel + "Count/Number"));
        Assert.Empty(Play.Tagged("Enemy"));
        Play.Wait(2.2f);
        Assert.False(Play.Shown(Panel + "Count"));
        Assert.Single(Play.Tagged("Enemy"));

        Play.Wait(24f);
        // The wave counter moves to 2 only after the single enemy of wave 1 is gone.
        Assert.Equal("2 / 8", Play.Text(Panel + "Menu/WaveText"));
    }

    [Fact]
    public void AWaveWhoseEnemiesAreKilledDuringItsClosingWaitIsStillCleared()
    {
        // Stage 10's wave 4 ends with three seconds of waiting after its last enemy.
        Play.Battle(10, 1, ("GameCoins", 8000), ("TurretLevel6", 50));
        // TurretLevel6 50 makes these four Gatlings strong enough to kill wave 4 while its closing
        // wait is still running.
        foreach (float z in new float[] { 25f, 35f, 45f, 55f })
        {
            Play.Drag(16, Play.OutOfReach, z);
            Play.Run(Play.Confirm);
        }
        Play.Wait(70f);
        // Stage 10 has six waves, so "5 / 6" means wave 4 was counted as cleared.
        Assert.Equal("5 / 6", Play.Text(Panel + "Menu/WaveText"));
    }

    [Fact]
    public void EnemiesWalkTheirPathAndOneAtTheGoalCostsAHeart()
    {
        Play.Battle(1, 1);
        Play.Wait(10f);
        GameObject enemy = Play.Tagged("Enemy")[0];
        Assert.Equal(GameAssets.PathX(0), enemy.transform.position.x, 2);
        Assert.True(enemy.transform.position.z < GameAssets.PathStartZ - 5f);

        Play.Wait(15f);
        Assert.Equal("8", Play.Text(Panel + "Menu/heart/Text"));
    }

    [Fact]
    public void AnEnemyAtAnotherPathsPassPointWalksOn()
    {
        Play.Battle(1, 1);
        Play.Wait(6.2f);
        GameObject enemy = Play.Tagged("Enemy")[0];
        // GoalID1 is another path's goal, so reaching it must neither cost a heart nor remove the
        // enemy.
        enemy.transform.position = Play.Find("Points/GoalID1").transform.position;
        Play.Wait(0.2f);
        Assert.Equal("10", Play.Text(Panel + "Menu/heart/Text"));
        // A destroyed Unity object converts to false, so this checks that the enemy still exists.
        Assert.True(enemy);

        enemy.transform.position = Play.Find("Points/GoalID0").transform.position;
        Play.Wait(0.2f);
        Assert.Equal("9", Play.Text(Panel + "Menu/heart/Text"));
        // Reaching its own goal costs one heart (10 → 9) and destroys the enemy.
        Assert.False(enemy);
    }

    [Fact]
    public void SummoningAGatlingBesideTheRoadAsksToConfirmThenChargesAndStartsIt()
    {
        Play.Battle(1, 1, ("GameCoins", 100));
        Play.Drag(16, Play.Beside, 40f);
        Assert.True(Play.Shown("WorldCanvas/OperationUI/DecisionUI(Clone)"));
        Assert.Equal("-40", Play.Text("WorldCanvas/OperationUI/DecisionUI(Clone)/selectUI1/Image/coin/text"));

        Play.Run(Play.Confirm);
        Assert.Equal("60", Play.Text(Panel + "Menu/coin/Text"));
        Assert.False(Play.Shown("WorldCanvas/OperationUI/DecisionUI(Clone)"));
        Assert.Single(Play.Tagged("Tower"));
        Assert.Equal(1, Play.Count("Tow_Gatling1(Clone)"));
    }

    [Theory]
    [InlineData(-10f, 40f, 100)]   // on the road
    [InlineData(-7f, 48f, 100)]    // on the rock
    [InlineData(-5.5f, 40f, 30)]   // too few coins
    public void ADropWhereNoTowerCanStandIsRedAndCostsNothing(float x, float z, int coins)
    {
        Play.Battle(1, 1, ("GameCoins", coins));
        // The drag has to be sent step by step here, so the rune can be checked before the drop.
        Play.Run("send \"Main Camera\" SummonDragStart 16", "send \"Main Camera\" SummonNum 16", "move " + Play.At(x, z), "wait 0.3");
        // Rune_particle1b is the red rune. The plain rune must stay hidden wherever placement is
        // refused.
        Assert.True(Play.Shown("Summons_Rune(Clone)/Rune_particle1b"));
        Assert.False(Play.Shown("Summons_Rune(Clone)/Rune_particle1"));

        Play.Run("send \"Main Camera\" SummonDragEnd", "wait 0.1");
        Assert.False(Play.Shown("WorldCanvas/OperationUI/DecisionUI(Clone)"));
        Assert.Empty(Play.Tagged("Tower"));
        Assert.Equal("" + coins, Play.Text(Panel + "Menu/coin/Text"));
    }

    [Fact]
    public void DenyingTheConfirmDialogRemovesTheTowerFreeOfCharge()
    {
        Play.Battle(1, 1, ("GameCoins", 100));
        Play.Drag(16, Play.Beside, 40f);
        // selectUI2 is the deny button. The tower is removed and the 40 coins are never taken.
        Play.Run("click WorldCanvas/OperationUI/DecisionUI(Clone)/selectUI2", "wait 0.1");

        Assert.Empty(Play.Tagged("Tower"));
        Assert.False(Play.Shown("WorldCanvas/OperationUI/DecisionUI(Clone)"));
        Assert.Equal("100", Play.Text(Panel + "Menu/coin/Text"));
    }

    [Fact]
    public void AGatlingKillsTheEnemiesInRangeAndTheirCoinsArePaid()
    {
        Play.Battle(1, 1, ("GameCoins", 40));
        Play.Drag(16, Play.OutOfReach, 40f);
        Play.Run(Play.Confirm);
        // 40 coins buy exactly one Gatling.
        Assert.Equal("0", Play.Text(Panel + "Menu/coin/Text"));

        Play.Wait(12f);
        Assert.Equal("10", Play.Text(Panel + "Menu/heart/Text"));
        Assert.Equal("2 / 8", Play.Text(Panel + "Menu/WaveText"));
        // Killing wave 1 costs no heart and pays 2 coins.
        Assert.Equal("2", Play.Text(Panel + "Menu/coin/Text"));
    }

    [Theory]
    [InlineData(4, 2, "Explosion(Clone)")]   // Cannon
    [InlineData(13, 5, "AppBurn(Clone)")]    // Fire
    public void ACannonShotExplodesOnTheEnemyAndAFireShotSetsItBurning(int turret, int unlock, string effect)
    {
        // Drag numbers are summon slots, not unlock indices: Cannon is dragged as 4 but unlocked
        // by UnLockTurret2, Fire as 13 but by UnLockTurret5.
        Play.Battle(1, 1, ("GameCoins", 100), ("UnLockTurret" + unlock, 1));
        Play.Drag(turret, Play.OutOfReach, 52f);
        Play.Run(Play.Confirm);
        Play.Wait(8f);

        Assert.True(Play.Count(effect) > 0);
        Assert.True(Play.Find("WorldCanvas/EnemyInfo/HPbar(Clone)/RedBar").transform.localScale.x < 1f);
    }

    [Fact]
    public void EnemiesInReachDamageTheTowerUntilItBreaks()
    {
        Play.Battle(1, 3, ("GameCoins", 40));
        Play.Drag(16, Play.Beside, 40f);
        Play.Run(Play.Confirm);
        Play.Wait(14f);
        Transform bar = Play.Find("WorldCanvas/TowerInfo/HPbar(Clone)/RedBar").transform;
        // On difficulty 3, enemies within reach of a tower beside the road wear its HP down.
        Assert.True(bar.localScale.x < 1f);

        Play.Wait(6f);
        Assert.Empty(Play.Tagged("Tower"));
        // A broken tower also removes its HP bar from TowerInfo.
        Assert.Equal(0, Play.Find("WorldCanvas/TowerInfo").transform.childCount);
    }

    [Fact]
    public void ATappedTowerShowsItsCostsAndLevelsUpGradesUpAndIsDeleted()
    {
        Play.Battle(1, 1, ("GameCoins", 700));
        Play.Drag(16, Play.OutOfReach, 40f);
        // Pressing where the tower stands opens its SelectUI.
        Play.Run(Play.Confirm, "wait 0.1", "press " + Play.At(Play.OutOfReach, 40f));
        Assert.True(Play.Shown("WorldCanvas/OperationUI/SelectUI(Clone)"));
        Assert.Equal("-20", Play.Text("WorldCanvas/OperationUI/SelectUI(Clone)/selectUI1/Image/coin/text"));
        Assert.Equal("-80", Play.Text("WorldCanvas/OperationUI/SelectUI(Clone)/selectUI2/Image/coin/text"));
        Assert.True(Play.Shown("RangeEff(Clone)"));
        Assert.Equal("Gatling", Play.Text(Field + "name"));

        // Level-up costs 20 (660 → 640) and is saved under TurretLevel6, so it carries into later
        // battles.
        Play.Run("click WorldCanvas/OperationUI/SelectUI(Clone)/selectUI1");
        Assert.Equal("640", Play.Text(Panel + "Menu/coin/Text"));
        Assert.Equal(2, PlayerPrefs.GetInt("TurretLevel6"));
        Assert.Equal("Level:2", Play.Text(Panel + "ScrollView/Mask/Content/Turret6/Image/Text"));

        // The grade-up shown as -80 before the level-up charges 160 here (640 → 480).
        Play.Run("send System HideInfo", "press " + Play.At(Play.OutOfReach, 40f), "click WorldCanvas/OperationUI/SelectUI(Clone)/selectUI2");
        Assert.Equal("480", Play.Text(Panel + "Menu/coin/Text"));
        Assert.Equal(1, Play.Count("Tow_Gatling2(Clone)"));

        // Grade 3 is the last: another grade-up press costs nothing.
        for (int i = 0; i < 2; i++)
            Play.Run("send System HideInfo", "press " + Play.At(Play.OutOfReach, 40f), "click WorldCanvas/OperationUI/SelectUI(Clone)/selectUI2");
        Assert.Equal(1, Play.Count("Tow_Gatling3(Clone)"));
        // Grades 2 → 3 take another 160 (480 → 320), and the second press adds nothing.
        Assert.Equal("320", Play.Text(Panel + "Menu/coin/Text"));

        // selectUI3 deletes the tower.
        Play.Run("send System HideInfo", "press " + Play.At(Play.OutOfReach, 40f), "click WorldCanvas/OperationUI/SelectUI(Clone)/selectUI3", "wait 0.1");
        Assert.Empty(Play.Tagged("Tower"));
    }

    [Fact]
    public void GameSpeedCyclesOneTwoFourAndPauseStopsAndResumes()
    {
        Play.Battle(1, 1);
        // Each press steps the speed 1 → 2 → 4 → 1. The pause button toggles between 0 and 1.
        Play.Run("send System GameTimeScale");
        Assert.Equal("x 2", Play.Text(Panel + "TimeSpeed/Text"));
        Play.Run("send System GameTimeScale");
        Assert.Equal(4f, Time.timeScale);
        Play.Run("send System GameTimeScale");
        Assert.Equal("x 1", Play.Text(Panel + "TimeSpeed/Text"));

        Play.Run("send System PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Play.Run("send System PauseButton");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BattleVideoRewardPausesPaysOnCloseAndWaits90Seconds()
    {
        Play.Battle(1, 1, ("GameCoins", 10));
        Play.Run("send System PushVideoButton");
        Assert.Equal("+ 120", Play.Text(Panel + "VideoReward/back/coin/text"));
        Assert.Equal(0f, Time.timeScale);

        // PushVideoButton set the time scale to 0. The pause button brings it back to 1 so the
        // 90-second timer runs: half a second in, it reads 01:29.
        Play.Run("send System CloseVideoReward", "send System PauseButton", "wait 0.5");
        // 10 held + 120 reward = 130.
        Assert.Equal("130", Play.Text(Panel + "Menu/coin/Text"));
        Assert.Equal("01:29", Play.Text(Panel + "Video/Text"));

        Play.Run("send System PushVideoButton");
        // While the 90 seconds run, the button opens no new reward.
        Assert.False(Play.Shown(Panel + "VideoReward"));
    }

    [Theory]
    [InlineData(2, "+ 480")]
    [InlineData(3, "+ 960")]
    public void HarderDifficultiesScaleTheVideoReward(int difficulty, string reward)
    {
        Play.Battle(1, difficulty);
        Play.Run("send System PushVideoButton");
        Assert.Equal(reward, Play.Text(Panel + "VideoReward/back/coin/text"));
    }

    [Fact]
    public void ClearingTheLastWaveWinsAndTheEndButtonPaysAndReturnsToTheMap()
    {
        Play.Battle(1, 1, ("GameCoins", 80));
        Play.Drag(16, Play.OutOfReach, 40f);
        Play.Run(Play.Confirm);
        Play.Drag(16, GameAssets.PathX(0) - 4.5f, 40f);
        // Both Gatlings cost the 80 coins. The two speed presses run the game at x4.
        Play.Run(Play.Confirm, "send System GameTimeScale", "send System GameTimeScale");
        Play.Wait(60f);

        Assert.True(Play.Shown(Panel + "Result/bg/win"));
        Assert.False(Play.Shown(Panel + "Result/bg/failed"));
        // The win shows +200 but does not add it to GameCoins yet. EndGame pays it, so the map
        // shows the saved coins + 200.
        Assert.Equal("+ 200", Play.Text(Panel + "Result/bg/win/coin/text"));
        Assert.Contains("No Damage", Play.Text(Panel + "Result/bg/win"));
        // Stage 1 is stored as StarLevel0. Winning it sets UnLockStage to 1, which shows stage1 on
        // the map.
        Assert.Equal(1, PlayerPrefs.GetInt("StarLevel0"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnLockStage"));
        int coins = PlayerPrefs.GetInt("GameCoins");

        Play.Run("send System EndGame", "wait 0.1");
        Assert.Equal("select", Application.loadedLevelName);
        Assert.Equal("" + (coins + 200), Play.Text("Canvas/Panel/Menu/coin/text"));
        Assert.True(Play.Shown("WorldCanvas/stage1"));
    }

    [Fact]
    public void NoHeartsLeftLosesAndPaysNothing()
    {
        Play.Battle(1, 3, ("GameCoins", 10));
        Play.Wait(40f);

        Assert.Equal("0", Play.Text(Panel + "Menu/heart/Text"));
        Assert.True(Play.Shown(Panel + "Result/bg/failed"));
        Assert.False(Play.Shown(Panel + "Result/bg/win"));
        // The game stands still behind the result: the enemies still on the road stay there.
        Assert.Equal(0f, Time.timeScale);
        Assert.NotEmpty(Play.Tagged("Enemy"));

        Play.Run("send System EndGame", "wait 0.1");
        // A loss pays nothing and saves no stars: coins stay at 10 and StarLevel0 at 0.
        Assert.Equal("10", Play.Text("Canvas/Panel/Menu/coin/text"));
        Assert.Equal(0, PlayerPrefs.GetInt("StarLevel0"));
        Assert.False(Play.Shown("WorldCanvas/stage1"));
    }

    [Fact]
    public void OneFingerPansTheMapWithinTheStageLimitsButNotDuringADrag()
    {
        Play.Battle(1, 1);
        Transform cam = Play.Find("Main Camera").transform;
        // Moving a finger 180 px left moves the camera +10 on x.
        Play.Run("touch 640 360", "touch 460 360", "release");
        Assert.Equal(GameAssets.CameraPosition.x + 10f, cam.position.x, 3);

        // Dragging toward the corner clamps the camera to the stage limit of x 38, z 58.5.
        Play.Run("touch 640 360", "touch 0 0", "release");
        Assert.Equal(38f, cam.position.x, 3);
        Assert.Equal(58.5f, cam.position.z, 3);

        // While a summon drag is active, a one-finger move must not pan.
        Play.Run("send \"Main Camera\" DragState true", "touch 640 360", "touch 1280 720", "release");
        Assert.Equal(38f, cam.position.x, 3);
    }

    [Fact]
    public void EnemyHpBarsFaceTheCamera()
    {
        Play.Battle(1, 1);
        Play.Wait(6.5f);
        Transform bar = Play.Find("WorldCanvas/EnemyInfo/HPbar(Clone)").transform;
        // A bar whose forward is the camera's backward faces the camera.
        Assert.Equal(-Play.Find("Main Camera").transform.forward, bar.forward);
    }
}
