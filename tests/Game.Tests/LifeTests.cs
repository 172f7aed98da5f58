/*
 * Checks the life refill at level select. LastAddLifeTime holds the stamp at which the next life
 * is due, 1200 s after the refill clock starts. The count never goes above five.
 */
using UnityEngine;
using Xunit;

public class LifeTests
{
    static void AtLevelSelect()
    {
        Play.NewGame();
        GameController.instance.LoadingScene("AllLevel");
        Play.Wait(4);
    }

    [Fact]
    public void ALifeSpentFromFullStartsTheClockThatGivesItBack()
    {
        AtLevelSelect();
        // Space spends a life at level select.
        Input.SetKeyDown(KeyCode.Space);
        Play.Wait(0.1f);
        Assert.Equal(4, GameTemp.instance.Life);
        // Spending from full sets the next refill 1200 s ahead; the range allows for the wait and
        // rounding.
        Assert.InRange(GameTemp.instance.LastAddLifeTime - GameTools.GetNowTimeStamp(), 1190, 1200);
        Play.Wait(1);
        Assert.Equal(4, GameTemp.instance.Life);
        // Moving the due stamp into the past makes the next update add the life.
        GameTemp.instance.LastAddLifeTime = GameTools.GetNowTimeStamp() - 1;
        Play.Wait(0.1f);
        Assert.Equal(5, GameTemp.instance.Life);
    }

    [Fact]
    public void LateRefillsGiveOnePerPeriodPlusOneButNeverAboveFive()
    {
        AtLevelSelect();
        GameTemp.instance.Life = 1;
        GameTemp.instance.LastAddLifeTime = GameTools.GetNowTimeStamp() - 1300;
        Play.Wait(0.1f);
        // Due 1300 s ago, the player gets one life for the due time and one for the full 1200 s
        // period after it, so 1 becomes 3.
        Assert.Equal(3, GameTemp.instance.Life);
        // The 100 s already past the last period count toward the next life.
        Assert.InRange(GameTemp.instance.LastAddLifeTime - GameTools.GetNowTimeStamp(), 1090, 1100);
        GameTemp.instance.Life = 4;
        GameTemp.instance.LastAddLifeTime = GameTools.GetNowTimeStamp() - 1300;
        Play.Wait(0.1f);
        // From 4, the same delay would give two lives but stops at five.
        Assert.Equal(5, GameTemp.instance.Life);
    }
}
