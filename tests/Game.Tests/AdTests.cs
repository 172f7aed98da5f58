/*
 * Checks that ADManager calls back only when the SDK answers op code 3, never on elapsed time
 * alone. The first level-win request of each pair is skipped. A status-1 answer fires just the
 * failure callbacks of both full-screen and video requests.
 */
using Xunit;

public class AdTests
{
    [Fact]
    public void FullScreenAdsWaitForTheSdkAndEverySecondLevelWinAdIsSkipped()
    {
        Play.NewGame();
        int shown = 0, failed = 0;
        ADManager.instance.ShowFullScreen(AdType.LevelSuccceed, () => shown++);
        Play.Answer(3);
        Assert.Equal(0, shown);
        ADManager.instance.ShowFullScreen(AdType.LevelSuccceed, () => shown++);
        Play.Wait(1);
        Assert.Equal(0, shown);
        Play.Answer(3);
        Assert.Equal(1, shown);
        ADManager.instance.ShowFullScreen(AdType.LevelSuccceed, () => shown++);
        ADManager.instance.ShowFullScreen(AdType.LevelFail, () => shown++, () => failed++);
        Play.Answer(3, 1);
        Assert.Equal(1, shown);
        Assert.Equal(1, failed);
        ADManager.instance.ShowViedo(AdType.Revive, () => shown++, () => failed++);
        Play.Answer(3, 1);
        Assert.Equal(1, shown);
        Assert.Equal(2, failed);
    }
}
