/*
 * Drives the game end to end through the Play helpers and the Engine host: each test boots a
 * scene, feeds clicks, taps, touches, frames and waited seconds, then checks scene objects, texts,
 * sprites, PlayerPrefs and the lines the stubs print to Play.Log. Game state sits in statics and
 * singletons shared by every test, so each test begins with Play.Start or Play.Run, which gives a
 * fresh data folder unless one is passed, a new log and reset speed and score, and the assembly
 * runs tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    [Fact]
    public void StartOpensTheMenuAndARunSteersCountsCoinsAndEndsOnAnEnemy()
    {
        Play.Start("Loading");
        // The two waits bracket the switch to the menu: still Loading at 1.9 s, in the menu by 2.1
        // s.
        Engine.Wait(1.9f);
        Assert.Equal("Loading", Engine.SceneName);
        Engine.Wait(0.2f);
        Assert.Equal("GameMenu", Engine.SceneName);
        Engine.Click("Female");
        Engine.Frame();
        Assert.Equal("Female", Play.Sprite("Player"));
        // A tap at x = 2 puts the player exactly there within half a second.
        Engine.Tap(2, 0);
        Engine.Wait(0.5f);
        Assert.Equal(2, Play.Find("Player").transform.position.x);
        Play.PickCoin();
        Assert.Equal("1C", Play.Text("Score"));
        Play.WaitFor("Rock(Clone)");
        Engine.Touch("Player", "Rock(Clone)");
        Assert.NotNull(Play.Find("GameOverMenu"));
    }

    [Fact]
    public void MusicButtonMutesAndUnmutesWithItsSprite()
    {
        Play.Start();
        Engine.Click("Music");
        // The key is spelt AudioSouce; 2 means muted and 1 sound on, and the music source and
        // button sprite follow each click.
        Assert.Equal(2, PlayerPrefs.GetInt("AudioSouce"));
        Assert.False(MusicController.instance._audi.isPlaying);
        Assert.Equal("MusicOFF", Play.Image("Music"));
        Engine.Click("Music");
        Assert.Equal(1, PlayerPrefs.GetInt("AudioSouce"));
        Assert.True(MusicController.instance._audi.isPlaying);
        Assert.Equal("MusicON", Play.Image("Music"));
    }

    [Fact]
    public void TheSponsoredVideoUnlocksALockedSkinForGood()
    {
        Play.Start();
        Engine.Click("Shop");
        Engine.Click("Next");
        Engine.Click("Next");
        // Two Next clicks from the first skin reach the third, whose sprite name carries the
        // suffix locked while it is not owned.
        Assert.Equal("英国 locked", Play.Image("Item"));
        // A locked item shows the message prefab and records B1 and Vidio; with no
        // AnswerNext(false) before it, the video is answered before Click returns and the skin
        // unlocks.
        Engine.Click("Item");
        Assert.NotNull(Play.Find("Msg(Clone)"));
        Assert.Equal(ButtonType.B1, ButtonManager.Instance.m_BtnType);
        Assert.Equal(AdvertisingType.Vidio, ButtonManager.Instance.m_AdsType);
        Assert.Equal("英国", Play.Image("Item"));
        // Browsing back from the menu proves the unlock outlived the shop scene.
        Engine.Click("Home");
        Engine.Click("Shop");
        Engine.Click("Next");
        Engine.Click("Next");
        Assert.Equal("英国", Play.Image("Item"));
    }

    [Fact]
    public void ContinueThroughTheVideoResumesOrHidesTheButton()
    {
        Play.Run();
        Engine.Touch("Player", "RightWall");
        // The resumed run is back at 3.5, the speed Play.Start sets.
        Engine.Click("Continue");
        Assert.Null(Play.Find("GameOverMenu"));
        Assert.Equal(3.5f, GV.Instance.CanoSpeed);
        Engine.Touch("Player", "RightWall");
        // A refused video leaves the game-over menu up and removes the Continue button.
        AdSdk.AnswerNext(false);
        Engine.Click("Continue");
        Assert.NotNull(Play.Find("GameOverMenu"));
        Assert.Null(Play.Find("Continue"));
    }

    [Fact]
    public void OnlyANewBestIsReportedToTheLeaderboardThatTheMenuShows()
    {
        Play.Run();
        Engine.Wait(0.2f);
        Play.PickCoin();
        Engine.Touch("Player", "RightWall");
        Engine.Click("Retry");
        // The first run's coin makes a best of 1, which is reported; the retried run ends on 0, no
        // new best, so exactly one score line appears.
        Engine.Touch("Player", "RightWall");
        Engine.Click("Home");
        Engine.Click("Leaderboard");
        string[] log = Play.Log.ToString().Split('\n');
        Assert.Equal(new[] { "Game Center: score cs_bestscore 1" }, log.Where(l => l.StartsWith("Game Center: score")));
        Assert.Contains("cs_bestscore 1", log.Last(l => l.StartsWith("Game Center leaderboard:")));
    }

    [Fact]
    public void ShareSharesTheMenuTitleAndDescriptionAndTimeRunsAgain()
    {
        Play.Start();
        Engine.Click("Share");
        Assert.Contains("Facebook share: " + MenuController.instance.FBtitle + " / " + MenuController.instance.FBdescription, Play.Log.ToString());
        // The stub hides and shows the game around the share, and time must be running again
        // afterwards.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheParticleCirclesItsProton()
    {
        Play.Run();
        Vector3 proton = Play.Find("Proton").transform.position;
        Transform particle = Play.Find("Particle").transform;
        Vector3 d = particle.position - proton;
        float before = MathF.Atan2(d.y, d.x);
        Engine.Wait(1);
        d = particle.position - proton;
        // The radius stays 1, checked to three decimals, and the angle turns by -50 degrees in one
        // second, checked to one.
        Assert.Equal(1, MathF.Sqrt(d.x * d.x + d.y * d.y), 3);
        Assert.Equal(-50, (MathF.Atan2(d.y, d.x) - before) * 180 / MathF.PI, 1);
    }

    [Fact]
    public void MenuStartsARunWithTheChosenSkinAndOpensTheAddresses()
    {
        Play.Start();
        Engine.Click("More");
        Engine.Click("Rate");
        Assert.Contains("open https://itunes.apple.com/us/developer/sample-studio/id0000000000", Play.Log.ToString());
        Assert.Contains("open market://details?id=YOUR_ID", Play.Log.ToString());
        // Setting the selected skin directly, without the shop, is enough for Play to put it on
        // the board.
        DatabaseController.instance.SelectedSpriteName = "日本";
        Engine.Click("Play");
        Engine.Frame();
        Assert.Equal("日本", Play.Sprite("Board"));
    }

    [Fact]
    public void PauseStopsTimeUntilResume()
    {
        Play.Run();
        Engine.Click("Pause");
        string distance = Play.Text("Distance");
        int spawned = Play.Spawned;
        // With timeScale at 0, two seconds of engine time move neither the distance text nor the
        // spawner.
        Engine.Wait(2);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(distance, Play.Text("Distance"));
        Assert.Equal(spawned, Play.Spawned);
        Assert.Null(Play.Find("Pause"));
        Engine.Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Play.Find("Pause"));
        Assert.Null(Play.Find("PauseMenu"));
    }

    [Fact]
    public void SpawnerAddsAnObjectEachIntervalUntilTheBoatStops()
    {
        Play.Run();
        Assert.Equal(1, Play.Spawned);
        Engine.Wait(2.5f);
        // One object at the start and two more within 2.5 s; once the wall stops the boat, the
        // count holds for 2 s.
        Assert.Equal(3, Play.Spawned);
        Engine.Touch("Player", "RightWall");
        Engine.Wait(2);
        Assert.Equal(3, Play.Spawned);
    }

    [Fact]
    public void ImmunityDestroysEnemiesAndPassesWallsForItsTime()
    {
        Play.Run();
        GameObject rock = Play.WaitFor("Rock(Clone)");
        Play.WaitFor("Immunity(Clone)");
        Engine.Touch("Player", "Immunity(Clone)");
        // While immune, the rock is destroyed with an explosion and the wall does not end the run.
        Engine.Touch("Player", "Rock(Clone)");
        Engine.Touch("Player", "RightWall");
        // Compared with == rather than Assert.Null, which would only see the variable's reference,
        // still set after the object is destroyed.
        Assert.True(rock == null);
        Assert.NotNull(Play.Find("Explosion(Clone)"));
        Assert.Null(Play.Find("GameOverMenu"));
        Engine.Wait(2.5f);
        // 2.5 s later immunity is over and the wall ends the run.
        Engine.Touch("Player", "RightWall");
        Assert.NotNull(Play.Find("GameOverMenu"));
    }

    [Fact]
    public void MidasTurnsObjectsIntoCoinsAndEveryTenthCoinSpeedsTheSpawner()
    {
        Play.Run();
        GameObject rock = Play.WaitFor("Rock(Clone)");
        Play.WaitFor("Midas(Clone)");
        Engine.Touch("Player", "Midas(Clone)");
        Assert.True(rock == null);
        // Every clone left on screen is a Coin or the Midas pickup itself.
        Assert.All(Engine.Screen().Split('\n').Where(l => l.Contains("(Clone)")), l => Assert.Matches("^(Coin|Midas)\\(Clone\\)", l));
        // At 9 the next coin is the tenth, which brings baseSpawnRate to 0.9, checked to four
        // decimals.
        GV.Instance.CurPlayerScore = 9;
        Play.PickCoin();
        Assert.Equal(0.9f, SpawnerController.instance.baseSpawnRate, 4);
    }

    [Fact]
    public void CoinsVanishAfterFiveSecondsAndMovingObstaclesMove()
    {
        Play.Run();
        GameObject coin = Play.WaitFor("Coin(Clone)");
        Engine.Wait(4.9f);
        // A coin survives 4.9 s and is gone by 5.1 s.
        Assert.True(coin != null);
        Engine.Wait(0.2f);
        Assert.True(coin == null);
        Transform fish = Play.WaitFor("MovingFish(Clone)").transform, tree = Play.WaitFor("MovingTree(Clone)").transform;
        float x = fish.position.x, y = tree.position.y;
        Engine.Wait(1);
        // In one second the fish moves 1.5 right and the tree 1 down, within 0.001.
        Assert.Equal(x + 1.5f, fish.position.x, 0.001f);
        Assert.Equal(y - 1, tree.position.y, 0.001f);
        // 1 by 1, the same as the one-unit bounds the stub gives any placeholder sprite.
        Assert.Equal(new Vector2(1, 1), fish.GetComponent<BoxCollider2D>().size);
    }

    [Fact]
    public void NodeLinesFollowBothNodes()
    {
        Play.Run();
        Play.Find("NodeA").transform.position = new Vector3(-1, 2);
        Play.Find("NodeB").transform.position = new Vector3(1, 4);
        Engine.Frame();
        LineRenderer line = Play.Find("NodeA").GetComponent<LineRenderer>();
        // One frame after the nodes move, point 0 of NodeA's line is at NodeA and point 1 at
        // NodeB.
        Assert.Equal(new Vector3(-1, 2), line.GetPosition(0));
        Assert.Equal(new Vector3(1, 4), line.GetPosition(1));
    }

    [Fact]
    public void GameOverShowsTheRunAndContinueRetryAndHomeWork()
    {
        Play.Run();
        Engine.Wait(1);
        Engine.Touch("Player", "RightWall");
        // A one-second run without coins shows score and best as 0 and repeats the distance text.
        Assert.Equal("分数: 0", Play.Text("PlayerScore"));
        Assert.Equal("最高分: 0", Play.Text("BestScore"));
        Assert.Equal(Play.Text("Distance"), Play.Text("RunDistance"));
        // Sending Continue straight to the menu resumes the run without the button.
        Engine.Send("GameOverMenu", "Continue");
        Assert.Null(Play.Find("GameOverMenu"));
        GV.Instance.CurPlayerScore = 3;
        Engine.Touch("Player", "RightWall");
        Engine.Click("Retry");
        Engine.Frame();
        // Retry clears the hand-set score of 3, showing 0C on the next frame.
        Assert.Equal("0C", Play.Text("Score"));
        GV.Instance.CurPlayerScore = 4;
        Engine.Touch("Player", "RightWall");
        Engine.Click("Home");
        Engine.Frame();
        Assert.Equal(0, GV.Instance.CurPlayerScore);
        // Home resets the score to 0 and the menu shows 4, the best of the runs, as high score.
        Assert.Equal("High score: 4", Play.Text("HighScore"));
    }

    [Fact]
    public void ShopBrowsesRoundAndStartsARunWithASkinUnlockedByTheBest()
    {
        Play.Start();
        DatabaseController.instance.highScore = 1;
        Engine.Click("Shop");
        // Prev from the first skin wraps to the last, 900C and locked; Next wraps back to the
        // first at 0C.
        Engine.Click("Prev");
        Assert.Equal(("900C", "澳大利亚", "澳大利亚 locked"), (Play.Text("Price"), Play.Text("Name"), Play.Image("Item")));
        Engine.Click("Next");
        Assert.Equal(("0C", "加拿大"), (Play.Text("Price"), Play.Text("Name")));
        Engine.Click("Next");
        Assert.Equal("美国", Play.Image("Item"));
        // The second skin shows unlocked with a best of 1 set above, and clicking it starts a run
        // with it on the board.
        Engine.Click("Item");
        Engine.Frame();
        Assert.Equal("美国", Play.Sprite("Board"));
    }

    /// <summary>
    /// A serializable type other than the save data, carrying a HighScore of 99 that must not be
    /// loaded.
    /// </summary>
    [Serializable]
    public class NotData
    {
        public int HighScore = 99;
    }

    [Fact]
    public void SavesWriteTheDefaultsLoadLaterAndRefuseOtherTypes()
    {
        Play.Start();
        string folder = Application.persistentDataPath;
        // The second Start reuses the first one's folder, so it loads the defaults saved there:
        // the first skin, and ten unlock flags with only the first set.
        Play.Start(folder: folder);
        Assert.Equal("加拿大", DatabaseController.instance.SelectedSpriteName);
        Assert.Equal(new[] { true }.Concat(new bool[9]), DatabaseController.instance.itemUnlockStatus);
        DatabaseController.instance.highScore = 5;
        DatabaseController.instance.Save();
        Play.Start(folder: folder);
        Assert.Equal("High score: 5", Play.Text("HighScore"));
        // A file holding another type is refused with an Unexpected type line, and the defaults
        // come back: best 0, not 99.
        using (FileStream file = File.Create(folder + "/GameData.dat")) new BinaryFormatter().Serialize(file, new NotData());
        Play.Start(folder: folder);
        Assert.Equal("High score: 0", Play.Text("HighScore"));
        Assert.Equal("加拿大", DatabaseController.instance.SelectedSpriteName);
        Assert.True(DatabaseController.instance.itemUnlockStatus[0]);
        Assert.Contains("Unexpected type: GameTests+NotData", Play.Log.ToString());
    }

    [Theory]
    [InlineData("1.0", "1.0", false)]
    [InlineData("1.0", "1.1", true)]
    [InlineData("1.1", "1.0", false)]
    [InlineData("1.9", "1.10", true)]
    [InlineData("1.2.1", "1.2", false)]
    [InlineData("1.2", "1.2.0", false)]
    public void UpdatePanelShowsOnlyForANewerStoreVersion(string app, string store, bool shown)
    {
        // The cases show numeric parts (1.9 older than 1.10), 1.2 equal to 1.2.0, and no panel for
        // 1.2 against 1.2.1. The version is set back before the assertion so later tests see 1.0.
        Application.version = app;
        Play.Start();
        Engine.Send("CheckVersionCode", "CheckVersion", store, "https://example.com/app");
        Application.version = "1.0";
        Assert.Equal(shown, Play.Find("UpdatePanel") != null);
    }

    [Fact]
    public void UpdatePanelYesOpensTheDownloadAndNoCloses()
    {
        Play.Start();
        Engine.Send("CheckVersionCode", "CheckVersion", "2.0", "https://example.com/app");
        Engine.Click("Yes");
        Assert.Null(Play.Find("UpdatePanel"));
        Engine.Send("CheckVersionCode", "CheckVersion", "2.0", "https://example.com/other");
        Engine.Click("No");
        Assert.Null(Play.Find("UpdatePanel"));
        // Only the Yes of the first panel opened an address; No closed the second without one.
        Assert.Equal(new[] { "open https://example.com/app" }, Play.Log.ToString().Split('\n').Where(l => l.StartsWith("open")));
    }

    [Fact]
    public void EachEffectPlaysItsClipAndNothingPlaysMuted()
    {
        Play.Start();
        foreach (SoundType type in Enum.GetValues<SoundType>()) MusicController.instance.PlaySound(type, 1);
        // The SoundType values, in declaration order, play these clips.
        Assert.Equal(new[] { "button", "reward", "death", "move", "hit", "explosion", "item" },
            Play.Log.ToString().Split('\n').Where(l => l.StartsWith("sound ")).Select(l => l.Substring(6)));
        PlayerPrefs.SetInt("AudioSouce", 2);
        // Clearing the log makes any line printed while muted, PlayAgain's included, fail the
        // empty check.
        Play.Log.GetStringBuilder().Clear();
        foreach (SoundType type in Enum.GetValues<SoundType>()) MusicController.instance.PlaySound(type, 1);
        MusicController.instance.PlayAgain();
        Assert.Equal("", Play.Log.ToString());
    }

    [Fact]
    public void GameCenterSignsInAtTheMenuAndReportsAchievementsById()
    {
        Play.Start();
        // Sign-in is not done after the first frame but is within 0.2 s.
        Assert.False(Social.localUser.authenticated);
        Engine.Wait(0.2f);
        Assert.True(Social.localUser.authenticated);
        Engine.Send("LeaderBoardController", "UnlockAchievements", "2");
        Assert.Contains("Game Center: achievement hopunlockplatform 100%", Play.Log.ToString());
    }

    [Fact]
    public void DispatcherCallsListenersInOrderAndDropsACodeWithNone()
    {
        var dispatcher = new SDKEventDispatcher();
        string calls = "";
        // once starts as null so its lambda can name itself and remove itself mid-dispatch; first
        // and second still run on that dispatch.
        SDKEventDispatcher.OnActionHandle first = o => calls += "first " + o + ";", second = o => calls += "second " + o + ";", once = null;
        once = o => dispatcher.RemoveEventListener(EventCode.Button_3, once);
        dispatcher.AddEventListener(EventCode.Button_3, once);
        dispatcher.AddEventListener(EventCode.Button_3, first);
        dispatcher.AddEventListener(EventCode.Button_3, second);
        dispatcher.Dispatch(EventCode.Button_3, 7);
        // A code with no listeners is dropped without effect.
        dispatcher.Dispatch(EventCode.Button_4, 8);
        dispatcher.RemoveEventListener(EventCode.Button_3, first);
        Assert.Equal(1, dispatcher.GetListHandleCount(EventCode.Button_3));
        dispatcher.Dispatch(EventCode.Button_3, 9);
        Assert.Equal("first 7;second 7;second 9;", calls);
        dispatcher.RemoveEventListener(EventCode.Button_3, second);
        // Removing the last listener removes the code's key from dic.
        Assert.False(dispatcher.dic.ContainsKey(EventCode.Button_3));
    }

    public class Keeper : UnitySingleton<Keeper> { }

    [Fact]
    public void SingletonsKeepTheirFirstInstance()
    {
        Assert.Same(ButtonManager.Instance, ButtonManager.Instance);
        Play.Start();
        Keeper first = new GameObject("First").AddComponent<Keeper>();
        Keeper second = new GameObject("Second").AddComponent<Keeper>();
        Engine.Frame();
        // The second Keeper is destroyed within a frame, and the first stays Instance and on
        // screen through a scene load.
        Assert.True(second == null);
        SceneManager.LoadScene("GameShop");
        Engine.Frame();
        Assert.Same(first, Keeper.Instance);
        Assert.NotNull(Play.Find("First"));
        Assert.Null(Play.Find("Second"));
    }
}
