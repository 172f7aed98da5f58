/*
 * Walks the unlock-all confirmation through SDK answers with several op codes and statuses. Level
 * 10, time-locked by SetLevelTuiYi(9), opens only after the cancel button and an op code 2, status
 * 0 answer.
 */
using UnityEngine.UI;
using Xunit;

public class ChannelSdkTests
{
    [Fact]
    public void AnswersGoToTheControllerOfTheirOpCodeAndOnlyStatusZeroSucceeds()
    {
        Play.NewGame();
        LevelUnLockDataController.instance.SetLevelTuiYi(9);
        Play.LevelSelect().OnUnLockAllButtonClick();
        ConfirmPanel confirm = Play.Panel<ConfirmPanel>(UIPanelType.ConfirmPanel);
        confirm.transform.Find("OKButton").GetComponent<Button>().onClick.Invoke();
        Play.Answer(3, 0);
        Play.Answer(2, 0);
        Play.Answer(9, 0);
        Play.Answer(1, 1);
        // The op code 3, 2 and 9 answers and the status-1 answer for op code 1 have all left it
        // locked.
        Assert.False(LevelUnLockDataController.instance.GetDataByLevel(10).isUnLock);
        confirm.transform.Find("CancelButton").GetComponent<Button>().onClick.Invoke();
        // After cancel, a status-0 answer for op code 1 still leaves the level locked.
        Play.Answer(1, 0);
        Assert.False(LevelUnLockDataController.instance.GetDataByLevel(10).isUnLock);
        Play.Answer(2, 0);
        Assert.True(LevelUnLockDataController.instance.GetDataByLevel(10).isUnLock);
    }
}
