using System;
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
    /// <summary>
    /// Sets the mode and both players. The panels are checked against these coins and this level.
    /// </summary>
    static void Players(int mode, string myName, string oppName)
    {
        GameConstants.gameModeID = mode;
        GameConstants.myName = myName;
        GameConstants.oppName = oppName;
        GameConstants.MyProfileImg = new WWW("http://example.com/me.jpg");
        GameConstants.OpponentProfileImg = new WWW("http://example.com/opp.jpg");
        GameConstants.MyCoins = 500;
        GameConstants.OppCoins = 300;
        GameConstants.OppXPLevel = 7;
    }

    [Fact]
    public void PauseSoundSpriteFollowsTheSetting()
    {
        var pause = Load<GamePause>("BigMatch");
        Assert.Equal("Sound_On_L", pause.soundSprite.spriteName);
        // Muting sets the volume to 0. Unmuting sets it to 1 and restarts the crowd audio, which
        // muting never plays.
        pause.Sound();
        Assert.Equal("Sound_Off_L", pause.soundSprite.spriteName);
        Assert.Equal(0, AudioListener.volume);
        Assert.DoesNotContain("Crowd", log.ToString());
        pause.Sound();
        Assert.Equal("Sound_On_L", pause.soundSprite.spriteName);
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("playing Crowd", log.ToString());

        GameConstants.soundsEnabled = false;
        // A freshly loaded pause menu reads the setting, not the last toggle.
        Assert.Equal("Sound_Off_L", Load<GamePause>("BigMatch").soundSprite.spriteName);
    }

    [Fact]
    public void LevelSelectAndReplayLeaveForMainMenu()
    {
        var presses = new (Action<GamePause> press, int redirect, string logged)[] {
            (pause => pause.LevelSelections(), 6, "Big Matches Pause - Select Level"),
            (pause => pause.Replay(), 8, "Big Matches Pause - Replay") };
        foreach (var p in presses)
        {
            // The game is paused at timeScale 0, and leaving the pause menu must set 0.9, not 1.
            Time.timeScale = 0;
            BigMatchBatsman.popUpOn = GameConstants.isPaused = true;
            p.press(Load<GamePause>("BigMatch"));
            Assert.Equal(.9f, Time.timeScale);
            Assert.False(BigMatchBatsman.popUpOn || GameConstants.isPaused);
            Assert.Equal(p.redirect, MainMenuManager.isRedirect);
            Assert.Equal(p.logged, FlurryHelper.events[FlurryHelper.events.Count - 1]);
            Assert.Equal("MainMenu", Application.loadedLevelName);
        }
    }

    [Fact]
    public void GroundSpriteFollowsGroundId()
    {
        // Ids 1 to 4 pick Grounds0 to Grounds3. Id 0 falls back to Grounds1, and id 5 to Grounds0.
        var expected = new[] { "Grounds1", "Grounds0", "Grounds1", "Grounds2", "Grounds3", "Grounds0" };
        for (int id = 0; id < expected.Length; id++)
        {
            GroundChange.groundID = id;
            Assert.Equal(expected[id], Load<GroundChange>("Gameplay").BG.sprite.name);
        }
    }

    [Fact]
    public void MultiplayerPanelsShowBothPlayers()
    {
        Players(2, "Christopher", "Mahendra");
        var data = Load<InGamePlayerData>("Gameplay");
        // Names are cut to seven characters: Christopher gives Christo, Virat123 gives Virat12.
        Assert.Equal("Christo", data.Multi_MyName.text);
        Assert.Equal("Mahendr", data.Multi_OppName.text);
        Assert.Equal("http://example.com/me.jpg", data.Multi_MyPic.material.mainTexture.name);
        Assert.Equal("http://example.com/opp.jpg", data.Multi_OppPic.material.mainTexture.name);
        Assert.Equal("7", data.oppHeaderXPLevel.text);
        // A multiplayer load counts one gameplay. Practice leaves the count at 0.
        Assert.Equal(1, GameConstants.ExhaustGameplaysNumbers);
        Assert.Equal("Christo", data.Profile_MyName.text);
        Assert.Equal("500", data.Profile_MyCoins.text);
        Assert.Equal("Mahendr", data.Profile_OppName.text);
        Assert.Equal("http://example.com/opp.jpg", data.Profile_OppPic.material.mainTexture.name);
        Assert.Equal("300", data.Profile_OppCoins.text);
    }

    [Fact]
    public void PracticeBotAndGameOverScenes()
    {
        Players(1, "Sachin7", "Virat123");
        var data = Load<InGamePlayerData>("Gameplay");
        Assert.Equal("Sachin7", data.Practice_MyName.text);
        Assert.Equal("http://example.com/me.jpg", data.Practice_MyPic.material.mainTexture.name);
        Assert.Equal("http://example.com/me.jpg", data.Profile_MyPic.material.mainTexture.name);
        // Practice fills only the practice and own-profile panels, so the multiplayer pictures
        // stay empty.
        Assert.Null(data.Multi_MyPic.material.mainTexture);
        Assert.Equal("Virat12", data.Profile_OppName.text);
        Assert.Null(data.Profile_OppPic.material.mainTexture);
        Assert.Equal(0, GameConstants.ExhaustGameplaysNumbers);

        GameConstants.gameModeID = 3;
        data = Load<InGamePlayerData>("Gameplay");
        // The bot mode shows a fixed opponent picture instead of the downloaded one.
        Assert.Equal("botImageOpp", data.Multi_OppPic.material.mainTexture.name);
        Assert.Equal(1, GameConstants.ExhaustGameplaysNumbers);

        // GameOver fills the multiplayer name but leaves the profile panel names unset.
        data = Load<InGamePlayerData>("GameOver");
        Assert.Equal("Sachin7", data.Multi_MyName.text);
        Assert.Null(data.Profile_MyName.text);
        Assert.Null(data.Profile_OppName.text);
    }

    [Fact]
    public void ProfilePopupsBlockBattingInputWhileOpen()
    {
        Players(1, "Sachin", "Virat");
        var data = Load<InGamePlayerData>("Gameplay");
        // Opening either profile raises both batting flags, and closing clears both.
        data.OpenMyProfile();
        Assert.True(BatsManFunctionality.popUpOn && batsmanForBot.Botpopupon && data.myProfile.gameObject.activeSelf);
        data.Close();
        Assert.False(BatsManFunctionality.popUpOn || batsmanForBot.Botpopupon || data.myProfile.gameObject.activeSelf);
        data.OpenPlayerProfile();
        Assert.True(BatsManFunctionality.popUpOn && batsmanForBot.Botpopupon && data.oppProfile.gameObject.activeSelf);
        data.CloseOppProfile();
        Assert.False(BatsManFunctionality.popUpOn || batsmanForBot.Botpopupon || data.oppProfile.gameObject.activeSelf);
    }
}
