/*
 * Tests the time lock between levels. A first clear with two stars raises CurrentLevel and locks
 * the next level for 30 minutes of the game clock; 500 coins or an answered video ad lift the lock
 * early. SetLevelTuiYi(n) sets the lock on level n + 1 from the game's current date time, though
 * some levels, like 3 here, open at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelUnlockTests
{
    // A player at `level` who has just cleared the one before: `level` waits its unlock time.
    static LevelBroad TimeLockedTile(int level, int coins)
    {
        Play.NewGame();
        GameTemp.instance.CurrentLevel = level;
        GameTemp.instance.SetLevelDataByLevelID(level - 1, new LevelData { star = 2 });
        // This locks `level` with a wait from now, which is why the tile can't be entered.
        LevelUnLockDataController.instance.SetLevelTuiYi(level - 1);
        GameTemp.instance.Coin = coins;
        Play.LevelSelect();
        LevelBroad tile = GameObject.Find("Canvas/SelectLevelPanel(Clone)/content/Page" + ((level - 1) / 4 + 1) + "/Level" + level).GetComponent<LevelBroad>();
        Assert.False(tile.canEnter);
        // Tapping the locked tile opens the confirm panel the tests use.
        tile.GetComponent<Button>().onClick.Invoke();
        return tile;
    }

    static ConfirmPanel Confirm()
    {
        return Play.Panel<ConfirmPanel>(UIPanelType.ConfirmPanel);
    }

    /// <summary>
    /// Loads the level scene for `level`, adds that share of the configured level score and wins as
    /// a finish would.
    /// </summary>
    static void Win(int level, float shareOfScore)
    {
        GameTemp.instance.CurrentPlayingLevel = level;
        GameController.instance.LoadingScene("Level1");
        Play.Wait(4);
        // A share of 0.7 gives two stars and 0.5 gives one.
        Score.instance.AddPrecent(LevelController.instance.currentLevelConfig.score * shareOfScore);
        LevelController.instance.PlayerWin();
    }

    [Fact]
    public void FiveHundredCoinsOpenATimeLockedLevel()
    {
        LevelBroad tile = TimeLockedTile(29, 500);
        Confirm().coinSpriteOKButton.onClick.Invoke();
        // The price is exactly 500, so all the coins go.
        Assert.Equal(0, GameTemp.instance.Coin);
        Assert.True(tile.canEnter);
    }

    [Fact]
    public void TooFewCoinsAreRefusedAndKept()
    {
        LevelBroad tile = TimeLockedTile(29, 499);
        // 499 is one short, so the coins stay and the level stays locked.
        Confirm().coinSpriteOKButton.onClick.Invoke();
        Assert.Equal(499, GameTemp.instance.Coin);
        Assert.False(tile.canEnter);
        Assert.False(tile.mLevelUnLockData.isUnLock);
    }

    [Fact]
    public void VideoUnlockWaitsForTheAdAnswer()
    {
        LevelBroad tile = TimeLockedTile(10, 0);
        // The plain OK button asks for a video, and the level opens only on the op code 3 answer.
        Confirm().transform.Find("OKButton").GetComponent<Button>().onClick.Invoke();
        Play.Wait(1);
        Assert.False(tile.canEnter);
        Play.Answer(3);
        Assert.True(tile.canEnter);
    }

    [Fact]
    public void TwoStarFirstClearRaisesTheLevelAndStartsTheNextWait()
    {
        Play.NewGame();
        GameTemp.instance.CurrentLevel = 8;
        Win(8, 0.7f);
        LevelUnLockData next = LevelUnLockDataController.instance.GetDataByLevel(9);
        Assert.Equal(9, GameTemp.instance.CurrentLevel);
        Assert.Equal(2, GameTemp.instance.GetLevelDataByLevelID(8).star);
        Assert.False(next.isUnLock);
        // The next level waits 30 minutes from the game clock; the range allows for time spent
        // during the win.
        Assert.InRange((next.unLockTime - GameController.instance.currentDateTime).TotalMinutes, 29.5, 30);
    }

    [Fact]
    public void OneStarClearsAndReplaysDoNotRaiseTheLevel()
    {
        Play.NewGame();
        GameTemp.instance.CurrentLevel = 8;
        // A one-star first clear keeps CurrentLevel at 8 and puts no wait on level 9.
        Win(8, 0.5f);
        Assert.Equal(8, GameTemp.instance.CurrentLevel);
        Assert.True(LevelUnLockDataController.instance.GetDataByLevel(9).isUnLock);
        // Replaying an earlier level with two stars changes neither.
        Win(7, 0.7f);
        Assert.Equal(8, GameTemp.instance.CurrentLevel);
        Assert.True(LevelUnLockDataController.instance.GetDataByLevel(8).isUnLock);
    }

    [Fact]
    public void UnlockTimesFollowTheServerClock()
    {
        Play.NewGame();
        LevelUnLockDataController unlocks = LevelUnLockDataController.instance;
        DateTime now = new DateTime(2030, 5, 1, 12, 0, 0);
        GameController.instance.currentDateTime = now;
        unlocks.SetLevelTuiYi(2);
        Assert.True(unlocks.GetDataByLevel(3).isUnLock);
        unlocks.SetLevelTuiYi(9);
        LevelUnLockData level10 = unlocks.GetDataByLevel(10);
        Assert.Equal(now.AddMinutes(30), level10.unLockTime);
        // One second before the 30 minutes the level is still locked; at exactly 30 it opens, so
        // isUnLock is judged against the game clock when it is read.
        GameController.instance.currentDateTime = now.AddMinutes(30).AddSeconds(-1);
        Assert.False(level10.isUnLock);
        GameController.instance.currentDateTime = now.AddMinutes(30);
        Assert.True(level10.isUnLock);

        unlocks.SetLevelTuiYi(10);
        // SetLevelUnLock opens a waiting level at once.
        unlocks.SetLevelUnLock(11);
        Assert.True(unlocks.GetDataByLevel(11).isUnLock);
        unlocks.SetLevelTuiYi(20);
        // After SetAllLevelUnLock, a later SetLevelTuiYi locks nothing, so levels 21 and 22 are
        // open.
        unlocks.SetAllLevelUnLock();
        unlocks.SetLevelTuiYi(21);
        Assert.True(unlocks.GetDataByLevel(21).isUnLock);
        Assert.True(unlocks.GetDataByLevel(22).isUnLock);
    }
}
