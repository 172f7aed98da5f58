using ObtaLor;
using UnityEngine.UI;
using Xunit;

public class ChannelSdkTests
{
    static void Answer(int opCode, int status)
    {
        JalreRiaSdk.instance.OnOperationResponce("{\"opCode\":" + opCode + ",\"status\":" + status + ",\"msg\":\"m\"}");
    }

    [Fact]
    public void AnswersGoToTheControllerOfTheirOpCodeAndOnlyStatusZeroSucceeds()
    {
        Play.NewGame();
        LevelUnLockDataController.instance.SetLevelTuiYi(9);
        Play.LevelSelect().OnUnLockAllButtonClick();
        ConfirmPanel confirm = Play.Panel<ConfirmPanel>(UIPanelType.ConfirmPanel);
        confirm.transform.Find("OKButton").GetComponent<Button>().onClick.Invoke();
        Answer(3, 0);
        Answer(2, 0);
        Answer(9, 0);
        Answer(1, 1);
        Assert.False(LevelUnLockDataController.instance.GetDataByLevel(10).isUnLock);
        confirm.transform.Find("CancelButton").GetComponent<Button>().onClick.Invoke();
        Answer(1, 0);
        Assert.False(LevelUnLockDataController.instance.GetDataByLevel(10).isUnLock);
        Answer(2, 0);
        Assert.True(LevelUnLockDataController.instance.GetDataByLevel(10).isUnLock);
    }
}
