/*
 * Drives the settings sliders and checks three things: the volume reaches the Canvas AudioSource
 * at once, it survives a restart on the GameController's AudioSource, and both slider values come
 * back when the panel is reopened.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    static SettingPanel OpenSettings()
    {
        Play.Click("Canvas/MenuPanel(Clone)/Btn/SettingBtn");
        return Play.Panel<SettingPanel>(UIPanelType.SettingPanel);
    }

    [Fact]
    public void SlidersStoreVolumeAndSensitivityForTheNextStart()
    {
        Play.NewGame();
        SettingPanel settings = OpenSettings();
        settings.volumeSlide.value = 0.25f;
        // Each change handler is called by hand after its slider value is set, and the volume
        // assertion below depends on that call.
        settings.OnVolumeChanged(settings.volumeSlide);
        settings.sensitivitySlider.value = 0.8f;
        settings.OnSensitivityChanged(settings.sensitivitySlider);
        Assert.Equal(0.25f, GameObject.Find("Canvas").GetComponent<AudioSource>().volume);

        Play.Restart();
        Assert.Equal(0.25f, GameController.instance.GetComponent<AudioSource>().volume);
        // After the restart the panel is opened again, because the earlier SettingPanel reference
        // belongs to the previous run.
        settings = OpenSettings();
        Assert.Equal(0.25f, settings.volumeSlide.value);
        Assert.Equal(0.8f, settings.sensitivitySlider.value);
    }
}
