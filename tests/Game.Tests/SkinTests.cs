/*
 * Checks that a skin or TuoWei trail is applied only once it is owned, and that skin clicks are
 * ignored while a CloseIntroduction sits on the Introduction object.
 */
using Xunit;

public class SkinTests
{
    [Fact]
    public void OnlyOwnedSkinsAndABoughtRainbowTrailAreWornAndNothingWhileGuiding()
    {
        Play.NewGame();
        Play.LevelSelect().OnSkinButtonClick();
        var skins = Play.Panel<SkinPanel>(UIPanelType.SkinPanel);
        skins.OnSkinButtonClick(4);
        skins.OnTuoWeiButtonClick(2);
        Assert.Equal(1, GameTemp.instance.CurrentSkinUse);
        Assert.Equal(1, GameTemp.instance.CurrentTuoWeiUse);
        // Adding goods 10006 and 10009 makes the same two clicks take effect, setting skin 4 and
        // TuoWei 2, with only skin 4's Use marker shown.
        GameGoodsController.AddGoodsByID(10006, 1);
        GameGoodsController.AddGoodsByID(10009, 1);
        skins.OnSkinButtonClick(4);
        skins.OnTuoWeiButtonClick(2);
        Assert.Equal(4, GameTemp.instance.CurrentSkinUse);
        Assert.Equal(2, GameTemp.instance.CurrentTuoWeiUse);
        Assert.True(skins.transform.Find("Main/Skins/4/Use").gameObject.activeInHierarchy);
        Assert.False(skins.transform.Find("Main/Skins/1/Use").gameObject.activeInHierarchy);

        var intro = skins.transform.Find("Introduction").gameObject.AddComponent<CloseIntroduction>();
        Play.Wait(0.1f);
        skins.OnSkinButtonClick(1);
        Assert.Equal(4, GameTemp.instance.CurrentSkinUse);
        // After the introduction is clicked away, the same skin click switches back to skin 1.
        intro.OnPointerClick(null);
        skins.OnSkinButtonClick(1);
        Assert.Equal(1, GameTemp.instance.CurrentSkinUse);
    }
}
