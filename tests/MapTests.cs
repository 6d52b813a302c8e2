using UnityEngine;
using Xunit;

// The stage map, its menus, sound, language and phone settings.
public class MapTests
{
    [Fact]
    public void MapShowsCoinsUnlockedStagesAndStars()
    {
        // UnLockStage 2 shows stages up to stage2. StarLevelN lights that many stars on stageN.
        Play.Map(("GameCoins", 250), ("UnLockStage", 2), ("StarLevel0", 3), ("StarLevel1", 1));

        Assert.Equal("250", Play.Text("Canvas/Panel/Menu/coin/text"));
        Assert.True(Play.Shown("WorldCanvas/stage2"));
        Assert.False(Play.Shown("WorldCanvas/stage3"));
        Assert.True(Play.Shown("WorldCanvas/stage0/starBase/star3"));
        Assert.True(Play.Shown("WorldCanvas/stage1/starBase/star1"));
        Assert.False(Play.Shown("WorldCanvas/stage1/starBase/star2"));
    }

    [Fact]
    public void ChoosingAStageOpensTheDifficultyWindowAndBackClosesIt()
    {
        // One star saved for this stage opens medium but not hard.
        Play.Map(("UnLockStage", 2), ("StarLevel1", 1));
        Play.Run("send System PushSelectScene 2");

        Assert.Equal("1 - 2", Play.Text("Canvas/Panel/SelectLevel/Title/Text"));
        Assert.False(Play.Shown("Canvas/Panel/SelectLevel/MEDIUMLock"));
        Assert.True(Play.Shown("Canvas/Panel/SelectLevel/HARDLock"));

        Play.Run("send System PushReturn");
        Assert.False(Play.Shown("Canvas/Panel/SelectLevel"));
    }

    [Theory]
    [InlineData(0, true, true)]
    [InlineData(2, false, false)]
    public void TheStarsOfTheStageBeforeUnlockMediumAndHard(int stars, bool mediumLocked, bool hardLocked)
    {
        // For PushSelectScene n the stars under StarLevel(n-1) count. 0 keeps both locked, 1 opens
        // medium only, and 2 opens hard too.
        Play.Map(("StarLevel2", stars));
        Play.Run("send System PushSelectScene 3");

        Assert.Equal(mediumLocked, Play.Shown("Canvas/Panel/SelectLevel/MEDIUMLock"));
        Assert.Equal(hardLocked, Play.Shown("Canvas/Panel/SelectLevel/HARDLock"));
    }

    [Fact]
    public void ChoosingADifficultyLoadsTheBattleWithTheStage()
    {
        Play.Battle(3, 2);

        Assert.Equal("main", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Spawn"));
        // Stage 3 on difficulty 2 starts with 5 hearts, not 10.
        Assert.Equal("5", Play.Text("Canvas/Panel/Menu/heart/Text"));
    }

    [Fact]
    public void MapVideoRewardPlaysTheAdAndPaysOnClose()
    {
        Play.Map(("StarLevel0", 2), ("TurretLevel6", 3));
        Play.Run("send System PushVideoButtonSelectScene");

        Assert.Equal("+ 380", Play.Text("Canvas/Panel/VideoReward/back/coin/text"));
        // The map shows no Video countdown after the reward.
        Assert.False(Play.Shown("Canvas/Panel/Video"));

        Play.Run("send System CloseVideoReward");
        Assert.False(Play.Shown("Canvas/Panel/VideoReward"));
        // From 0 coins the reward pays 380 and saves it at once.
        Assert.Equal("380", Play.Text("Canvas/Panel/Menu/coin/text"));
        Assert.Equal(380, PlayerPrefs.GetInt("GameCoins"));
    }

    [Fact]
    public void PlayGuideOpensAndCloses()
    {
        Play.Map();
        Play.Run("send System PushPlayGuide");
        Assert.True(Play.Shown("Canvas/Panel/PlayGuide"));
        Play.Run("send System ClosePlayGuide");
        Assert.False(Play.Shown("Canvas/Panel/PlayGuide"));
    }

    [Fact]
    public void OptionsSwitchBgmAndSeAndQuitEndsTheGame()
    {
        Play.Map();
        Play.Run("send Canvas/Panel/Option PushMenu", "wait 0.1");
        Assert.True(Play.Shown("Canvas/Panel/Option/back/BGM/OFF"));
        Assert.False(Play.Shown("Canvas/Panel/Option/back/BGM/ON"));

        // Each press switches its setting from its starting state and saves 1.
        Play.Run("send Canvas/Panel/Option PushBGM", "send Canvas/Panel/Option PushSE");
        Assert.True(Play.Shown("Canvas/Panel/Option/back/BGM/ON"));
        Assert.False(Play.Shown("Canvas/Panel/Option/back/SE/OFF"));
        Assert.Equal(1, PlayerPrefs.GetInt("BGM_Setting"));
        Assert.Equal(1, PlayerPrefs.GetInt("SE_Setting"));

        Play.Run("send Canvas/Panel/Option PushMenu");
        Assert.False(Play.Shown("Canvas/Panel/Option"));

        Play.Run("send Canvas/Panel/Option PushQuitGame");
        Assert.True(Host.quit);
    }

    [Fact]
    public void MapMarchFadesInAndTheBgmSwitchIsSavedAndObeyed()
    {
        Play.Map();
        AudioSource bgm = Play.Find("Sound").GetComponent<AudioSource>();
        AudioSource se = Play.Find("Sound/SESystem").GetComponent<AudioSource>();
        Assert.Equal("Military_LoneTrumpeteer_Loop", bgm.clip.name);
        Assert.True(bgm.isPlaying);
        // The march fades in: its volume starts under 0.1 and reaches 0.2 within a second.
        Assert.True(bgm.volume < 0.1f);
        Play.Wait(1f);
        Assert.True(bgm.volume >= 0.2f);
        Play.Run("send Sound ClickSound");
        Assert.True(se.isPlaying);

        // Switching BGM off is saved under BGMisStop and pauses the whole AudioListener.
        Play.Run("send Sound PlayControl false");
        Assert.Equal(1, PlayerPrefs.GetInt("BGMisStop"));
        Assert.False(bgm.isPlaying);
        Assert.True(AudioListener.pause);
        // With BGM switched off, neither PauseSound false nor ExitMenu lifts the pause.
        Play.Run("send Sound PauseSound false", "send Sound ExitMenu");
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void BattleTextsFollowTheSystemLanguage()
    {
        Play.Map();
        // The language is set before the battle loads, and the battle texts come out in Japanese.
        Host.language = SystemLanguage.Japanese;
        Play.Run("send System PushSelectScene 1", "send System PushSelectDifficulty 1", "wait 0.1");
        Play.Run("send System UnlockButton 6", "wait 0.1");

        Assert.StartsWith("攻撃力", Play.Text("Canvas/Panel/TextField/detail"));
        Assert.Equal("召喚コスト", Play.Text("Canvas/Panel/TextField/summonText"));
    }

    [Fact]
    public void PhoneRunsAt30FramesSurvivesTheBattleAndTheBackKeyQuitsOnAndroid()
    {
        Play.Battle(1, 1);
        Assert.Equal(30, Application.targetFrameRate);
        // The Phone object carries over from the map into the battle scene.
        Assert.NotNull(GameObject.Find("Phone"));

        // Escape quits only on Android.
        Play.Run("key Escape");
        Assert.False(Host.quit);
        Host.platform = RuntimePlatform.Android;
        Play.Run("key Escape");
        Assert.True(Host.quit);
    }
}
