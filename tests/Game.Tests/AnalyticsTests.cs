/*
 * Loads the level scene for level 3 and checks, in the captured log, that a mission-begin event
 * named after the level is sent.
 */
using Xunit;

public class AnalyticsTests
{
    [Fact]
    public void LevelStartSendsMissionBegin()
    {
        Play.NewGame();
        string log = Play.Log(() =>
        {
            GameTemp.instance.CurrentPlayingLevel = 3;
            GameController.instance.LoadingScene("Level1");
            Play.Wait(4);
        });
        Assert.Contains("TDGAMission.OnBegin: Level_3", log);
    }
}
