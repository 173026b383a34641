/*
 * Exercises start-up and the scene controller: each test boots a SceneController, sometimes with
 * preset PlayerPrefs, a language or a config file, and checks what start-up set. The checks cover
 * translation, the quality level chosen from device memory, model and resolution, which saved
 * progress each save version loads, the downloaded config and its fallback, version comparison,
 * scene loading through Loading, per-mode summaries, mode selection, exit tracking and the quality
 * toggle. Persistence across starts is tested by saving PlayerPrefs, calling EngineHost.Reset and
 * booting again.
 */
using UnityEngine;
using Xunit;

public class BootTests : World
{
    [Fact]
    public void BootSetsLanguageQualityProgressVideoAndInitialConfig()
    {
        // A save at version 5 with checkpoint 3 makes start-up load that checkpoint.
        PlayerPrefs.SetInt("Version", 5);
        PlayerPrefs.SetInt("LastCheckpoint", 3);
        // Booted with the Spanish locale, which the translation check depends on.
        SceneController scene = Boot("", "es");

        Assert.Equal("Seleccionar", Locale.Instance.Translate("Select"));
        // The default device passes every low-end check in LowEndDevicesGetLowQuality, so it gets
        // high quality and level 1.
        Assert.True(scene.m_hq);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(3, scene.m_lastCheckpointReached);
        // A single start counts one promotional video view and plays the movie.
        Assert.Equal(1, PlayerPrefs.GetInt("PromVideoViews"));
        Assert.Contains("PlayFullScreenMovie", Log);
        // With no downloaded config, the privacy link, kill switch and minimum version all come
        // from the initial config.
        Assert.Equal("http://localhost:8080/legal/privacy.html", scene.GetURL(SceneController.LegalTextType.Privacy));
        Assert.Equal("False", PlayerPrefs.GetString("KillSwitch"));
        Assert.Equal("1.0.0", PlayerPrefs.GetString("MinimumVersion"));
    }

    [Fact]
    public void DownloadedConfigAndVideoViewsAreKeptForTheNextStart()
    {
        // Config gives a new privacy link, a kill-switch value of "1" and a minimum version of
        // 1.5.0; the checks show "1" stored as "True" and 1.5.0 rejecting the running version.
        SceneController scene = Boot(TempFile(Config("http://localhost:8080/new-privacy", "1", "1.5.0")));
        // The downloaded config is checked only after internet access reports ready.
        Until(() => InternetAccess.Instance.GetInternetAccess());
        Assert.Equal("http://localhost:8080/new-privacy", scene.GetURL(SceneController.LegalTextType.Privacy));
        Assert.Equal("True", PlayerPrefs.GetString("KillSwitch"));
        Assert.False(scene.AceptableVersion());

        // Saved before EngineHost.Reset so the raised view count survives into the second start;
        // the log must then hold exactly one movie play.
        PlayerPrefs.SetInt("PromVideoViews", 3);
        PlayerPrefs.Save();
        EngineHost.Reset();
        scene = Boot();
        // The second start gets no config file yet keeps the downloaded privacy link.
        Assert.Equal("http://localhost:8080/new-privacy", scene.GetURL(SceneController.LegalTextType.Privacy));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "PlayFullScreenMovie"));
    }

    [Fact]
    public void CorruptedConfigFallsBackToTheInitialOne()
    {
        // The XML is cut off after its opening tags, so parsing it fails.
        SceneController scene = Boot(TempFile("<config><endpoints>"));
        Until(() => InternetAccess.Instance.GetInternetAccess());
        Frames(1);
        Assert.Contains("Corrupted XML config", Log);
        Assert.Equal("http://localhost:8080/legal/privacy.html", scene.GetURL(SceneController.LegalTextType.Privacy));
        // After the failure, the stored config text is the initial config asset's text.
        Assert.Equal(InternetAccess.Instance.m_initialConfig.text, InternetAccess.Instance.GetLastConfigText());
    }

    /// <summary>
    /// Each row changes one property of the high-quality default: 300 or 500 memory, the model
    /// gt-s5830, or an 800 by 480 screen. Any one of them gives quality level 0.
    /// </summary>
    [Theory]
    [InlineData(300, "Test Phone", 1280, 720)]
    [InlineData(500, "Test Phone", 1280, 720)]
    [InlineData(1024, "gt-s5830", 1280, 720)]
    [InlineData(1024, "Test Phone", 800, 480)]
    public void LowEndDevicesGetLowQuality(int memory, string model, int width, int height)
    {
        SystemInfo.systemMemorySize = memory;
        SystemInfo.deviceModel = model;
        Screen.SetResolution(width, height, true);
        Assert.False(Boot().m_hq);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    /// <summary>
    /// Checkpoint 7 loads at every version shown, the digiverse checkpoint 9 only from version 3,
    /// and the boss-defeated flag only at version 5; otherwise 0 and false remain.
    /// </summary>
    [Theory]
    [InlineData(1, 7, 0, false)]
    [InlineData(3, 7, 9, false)]
    [InlineData(5, 7, 9, true)]
    public void SaveVersionDecidesWhatIsLoaded(int version, int checkpoint, int digiCheckpoint, bool once)
    {
        PlayerPrefs.SetInt("Version", version);
        PlayerPrefs.SetInt("LastCheckpoint", 7);
        PlayerPrefs.SetInt("LastCheckpointDigiverse", 9);
        PlayerPrefs.SetInt("BossDefeatedOnce", 1);
        SceneController scene = Boot();
        Assert.Equal(checkpoint, scene.m_lastCheckpointReached);
        Assert.Equal(digiCheckpoint, scene.m_lastCheckpointReachedDigi);
        Assert.Equal(once, scene.m_bossDefeatedOnce);
    }

    /// <summary>
    /// Minimum 1.4.0 is accepted and 1.4.1 rejected, so the running version compares equal to
    /// 1.4.0; 1.3.10 is accepted as lower.
    /// </summary>
    [Theory]
    [InlineData("1.4.0", true)]
    [InlineData("1.4.1", false)]
    [InlineData("1.3.10", true)]
    [InlineData("", true)]
    public void AceptableVersionComparesWithTheMinimum(string minimum, bool acceptable)
    {
        SceneController scene = Boot();
        // DeleteAll removes MinimumVersion altogether instead of storing an empty value, and an
        // absent minimum is accepted.
        if (minimum == "") PlayerPrefs.DeleteAll();
        else PlayerPrefs.SetString("MinimumVersion", minimum);
        Assert.Equal(acceptable, scene.AceptableVersion());
    }

    [Fact]
    public void LoadSceneGoesThroughLoadingToTheLowVariant()
    {
        SceneController scene = Boot();
        // Low quality makes LoadScene pick the Low variant of a scene.
        scene.m_hq = false;
        LoadingBar bar = Inactive<VFillingBar>("Bar").gameObject.AddComponent<LoadingBar>();
        Activate(bar);

        scene.LoadScene("CharacterSelector");
        // LoadScene opens the Loading scene first.
        Assert.Equal("Loading", Application.loadedLevelName);
        Until(() => scene.GetProgress() > 0);
        // Progress reads 0.5 on the first frame it is above zero, and the LoadingBar shows that
        // value a frame later.
        Assert.Equal(0.5f, scene.GetProgress());
        Frames(1);
        Assert.Equal(0.5f, bar.GetComponent<VFillingBar>().currentValue);
        Assert.Equal("CharacterSelectorLow", Application.loadedLevelName);
        Frames(1);
        // Once the target scene is in place, progress drops back to 0.
        Assert.Equal(0.0f, scene.GetProgress());

        // MainMenu loads under its own name even in low quality.
        scene.LoadScene("MainMenu");
        Frames(9);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void SummariesAreSavedPerModeAndErased()
    {
        SceneController scene = Boot();
        SummaryCollector summary = scene.GetComponent<SummaryCollector>();
        summary.m_totalPoints = 100;
        scene.m_lastCheckpointReached = 4;
        // Overworld and digiverse summaries are saved under separate keys, so the second save does
        // not overwrite the first.
        scene.SaveSummaryOverworld();
        summary.m_totalPoints = 200;
        scene.m_lastCheckpointReachedDigi = 6;
        scene.SaveSummaryDigiverse();

        EngineHost.Reset();
        scene = Boot();
        summary = scene.GetComponent<SummaryCollector>();
        // Each load restores its own mode's points, and the summary's checkpoint count is that
        // mode's last checkpoint.
        scene.LoadSummaryOverworld();
        Assert.Equal(100, summary.m_totalPoints);
        Assert.Equal(4, summary.m_checkpoints);
        scene.LoadSummaryDigiverse();
        Assert.Equal(200, summary.m_totalPoints);
        Assert.Equal(6, summary.m_checkpoints);

        // The delete-save button resets Version to 0.
        Click(Add<VButton>("Delete").gameObject.AddComponent<DelSaveButton>());
        Assert.Equal(0, PlayerPrefs.GetInt("Version"));
    }

    [Fact]
    public void ModeSelectResetsADefeatedStoryOrLoadsItsSummary()
    {
        SceneController scene = Boot();
        SummaryCollector summary = scene.GetComponent<SummaryCollector>();
        ModeSelect digiStory = Inactive<VButton>("DigiStory").gameObject.AddComponent<ModeSelect>();
        digiStory.m_historyMode = digiStory.m_digiverse = true;
        // The mode flags are set before Activate.
        Activate(digiStory);

        // A defeated digiverse story makes the click reset it: the boss flag clears, points become
        // 0, the power-up count becomes 1 and the choice is tracked.
        scene.m_bossDefeatedDigi = true;
        scene.m_lastCheckpointReachedDigi = 5;
        summary.m_totalPoints = 50;
        Click(digiStory);
        Assert.True(scene.m_digiverse && scene.m_historyMode);
        Assert.False(scene.m_bossDefeatedDigi);
        Assert.Equal(0, summary.m_totalPoints);
        Assert.Equal(1, summary.m_powerups);
        Assert.Contains("Tracking: Mode Selection mode=story", Log);

        // The boss is no longer defeated, so the second click loads the saved digiverse points
        // instead of resetting.
        PlayerPrefs.SetInt("PointsDigi", 70);
        Click(digiStory);
        Assert.Equal(70, summary.m_totalPoints);

        // A ModeSelect with both flags left false picks infinite mode and clears the points.
        ModeSelect infinite = Add<VButton>("Infinite").gameObject.AddComponent<ModeSelect>();
        Click(infinite);
        Assert.False(scene.m_historyMode);
        Assert.Equal(0, summary.m_totalPoints);
        Assert.Contains("mode=infinite", Log);
    }

    [Fact]
    public void ExitIsTrackedInsideAndOutsideGameplay()
    {
        SceneController scene = Boot();
        // Quit straight after boot logs no exit event.
        Application.Quit();
        Assert.DoesNotContain("Exit", Log);

        Frames(70);
        Application.LoadLevel("Gameplay");
        scene.m_lastCheckpointReached = 2;
        scene.m_activePowerUp = PlayerController.PowerUp.Shield;
        // In Gameplay, pausing logs an exit with mode, active power-up, level and checkpoint.
        scene.SendMessage("OnApplicationPause", true);
        Assert.Contains("ExitInsideGameplay mode=History, active_powerup=Shield, level=Overworld, checkpoint=2", Log);

        Application.LoadLevel("MainMenu");
        // Outside Gameplay, Escape logs an exit that names the current scene.
        Press(KeyCode.Escape);
        Assert.Contains("ExitOutsideGameplay scene=MainMenu", Log);
        Click(Add<VButton>("Quit").gameObject.AddComponent<QuitApp>());
        Assert.Contains("Application.Quit()", Log);
    }

    [Fact]
    public void QualitySwitchTogglesTheQualityLevel()
    {
        SceneController scene = Boot();
        HQSwitch quality = Inactive<VButton>("HQ").gameObject.AddComponent<HQSwitch>();
        quality.m_hqText = "High";
        quality.m_lqText = "Low";
        Activate(quality);
        // One frame passes so the switch can label the button with the current quality.
        Frames(1);
        VButton button = quality.GetComponent<VButton>();
        Assert.Equal("High", button.text);

        // VButton.Click sends OnClick because the button is active and not greyed, which toggles
        // quality to low and relabels the button.
        button.Click();
        Assert.False(scene.m_hq);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal("Low", button.text);

        // With 300 memory, MemoryVisible deactivates its widget.
        SystemInfo.systemMemorySize = 300;
        MemoryVisible memory = Add<VWidget>("Memory").gameObject.AddComponent<MemoryVisible>();
        Frames(1);
        Assert.False(memory.GetComponent<VWidget>().active);
    }
}
