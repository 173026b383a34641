/*
 * Checks the character selector, the scene-changing scripts, the summary, pause, the dialog,
 * platform visibility, widget animation and the debug scripts. Each test builds the objects,
 * drives Input and frames, and reads labels, widget fields, Time.timeScale or the captured log.
 * Scene loads are seen only as Start loading scene lines in the log. Several expected lines
 * therefore end with a newline, so that a name such as Intro does not also match IntroDigiverse.
 * As in MenuTests, a booted SceneController's mode fields are set before the script under test is
 * activated.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : World
{
    /// <summary>
    /// Booted once per test instance, after the base constructor has reset the engine.
    /// </summary>
    readonly SceneController m_scene;

    public ScreenTests() { m_scene = Boot(); }

    /// <summary>
    /// Builds and activates a SelectionController with a main camera, a pivot, a select button and
    /// four Animation objects. Each Animation holds the two selection clips. The fields are set
    /// while the object is inactive, so they are in place when it activates.
    /// </summary>
    SelectionController Selector()
    {
        MainCamera();
        SelectionController selector = Inactive<SelectionController>("SelectionController");
        selector.m_cameraPivot = Make("Pivot");
        selector.m_rotationSpeed = 10;
        selector.m_selectButton = Add<VButton>("Select");
        selector.m_charAnimation = new Animation[4];
        for (int i = 0; i < 4; i++)
        {
            selector.m_charAnimation[i] = Add<Animation>("Character" + i);
            selector.m_charAnimation[i].clips = new[] { "selection_screen", "selection_screen_focus" };
        }
        Activate(selector);
        return selector;
    }

    /// <summary>
    /// Presses at fromX, runs a frame, then releases at toX and runs another. The selector sees one
    /// drag of toX - fromX at a fixed height of 100.
    /// </summary>
    static void Swipe(float fromX, float toX)
    {
        Input.mousePosition = new Vector3(fromX, 100, 0);
        Input.SetMouseButton(0, true);
        Frames(1);
        Input.mousePosition = new Vector3(toX, 100, 0);
        Input.SetMouseButton(0, false);
        Frames(1);
    }

    [Fact]
    public void SelectorTurnsWithKeysAndSwipesThenSelects()
    {
        Locale.init("es");
        SelectionController selector = Selector();
        // The selector starts on Zane. LeftArrow moves it to Cole and plays the focus clip on the
        // fourth animation.
        Assert.Equal("Seleccionar\nZane", selector.m_selectButton.text);
        Press(KeyCode.LeftArrow);
        Assert.Equal("Seleccionar\nCole", selector.m_selectButton.text);
        Assert.True(selector.m_charAnimation[3].IsPlaying("selection_screen_focus"));
        // Two right-to-left swipes and one left-to-right swipe are expected to end on Zane again.
        Swipe(1000, 200);
        Swipe(1000, 200);
        Swipe(200, 1000);
        Assert.Equal("Seleccionar\nZane", selector.m_selectButton.text);
        // A Return before any time passes is expected not to select. After 300 frames (5 s),
        // Return loads Intro.
        Press(KeyCode.Return);
        Assert.DoesNotContain("Character Selection", Log);
        Frames(300);
        Press(KeyCode.Return);
        Assert.Contains("Start loading scene Intro", Log);
    }

    [Theory]
    [InlineData(true, true, "IntroDigiverse")]
    [InlineData(true, false, "GameplayDigiversoLow")]
    [InlineData(false, true, "Intro")]
    [InlineData(false, false, "DummyIntro")]
    public void SelectLoadsTheSceneOfEachMode(bool digiverse, bool history, string scene)
    {
        m_scene.m_digiverse = digiverse;
        m_scene.m_historyMode = history;
        m_scene.m_hq = false;
        Selector();
        SelectionButton button = Button<SelectionButton>("Choose");
        button.m_button = SelectionButton.Button.Select;
        Activate(button);
        Click(button);
        Frames(1);
        Assert.Contains("Start loading scene " + scene + "\n", Log);
        Assert.Contains("Tracking: Character Selection name=Zane", Log);
    }

    [Theory]
    [InlineData(false, true, "MainMenu")]
    [InlineData(true, true, "OutroDigiverse")]
    [InlineData(true, false, "Outro")]
    public void SummaryShowsTheRunAndAnyKeyLeaves(bool toOutro, bool digiverse, string scene)
    {
        m_scene.m_toOutro = toOutro;
        m_scene.m_digiverse = digiverse;
        m_scene.m_selectedCharacter = 1;
        m_scene.GetComponent<SummaryCollector>().m_checkpoints = 4;
        SummaryScreen summary = Inactive<SummaryScreen>("Summary");
        // These labels are set by reflection, so each string must match a public SummaryScreen
        // field exactly. If it doesn't, GetField returns null and the SetValue call throws.
        foreach (string label in new[] { "m_bricks", "m_combos", "m_destruction", "m_distance", "m_points", "m_name" })
            typeof(SummaryScreen).GetField(label).SetValue(summary, Add<VLabel>(label));
        summary.m_face = Add<VTexture>("Face");
        summary.m_names = new[] { "Zane", "Kai" };
        summary.m_faces = new[] { new Texture2D(), new Texture2D() };
        Activate(summary);
        Assert.Equal("Kai", summary.m_name.text);
        Assert.Equal("4", summary.m_combos.text);
        Assert.Same(summary.m_faces[1], summary.m_face.texture);

        Press(KeyCode.Return);
        Assert.Contains("Start loading scene " + scene + "\n", Log);
    }

    [Fact]
    public void SceneChangersLoadAfterTheirDelay()
    {
        // The button has a 0.5 s delay. With m_lastCheckpointReached at 2, its click is expected
        // to load CharacterSelector, the SkipSelectionIntro target, rather than MainMenu.
        SceneChangerButton button = Button<SceneChangerButton>("Play");
        button.m_newScene = "MainMenu";
        button.m_dealy = 0.5f;
        SkipSelectionIntro skip = button.gameObject.AddComponent<SkipSelectionIntro>();
        skip.m_sceneOnLoad = "CharacterSelector";
        Activate(button);
        SceneChangerTimer timer = Inactive<SceneChangerTimer>("Timer");
        timer.m_time = 1;
        timer.m_newScene = "Credits";
        Activate(timer);

        m_scene.m_lastCheckpointReached = 2;
        // Frames count from activation, since no frames run before the click. After 20 frames
        // (0.33 s) nothing has loaded, and after 40 (0.67 s) CharacterSelector has. The 1 s
        // timer's Credits is seen by 70 frames, about 1.17 s.
        Click(button);
        Frames(20);
        Assert.DoesNotContain("Start loading scene", Log);
        Frames(20);
        Assert.Contains("Start loading scene CharacterSelector\n", Log);
        Frames(30);
        Assert.Contains("Start loading scene Credits\n", Log);
    }

    [Fact]
    public void PauseStopsTimeAndInput()
    {
        // The Player-tagged InputHandler is what pause is expected to disable. The button with
        // pauseValue true sets the time scale to 0, and the other, left unset, restores 1 and
        // re-enables input.
        InputHandler input = Add<InputHandler>("Player", null, "Player");
        PauseButton pause = Button<PauseButton>("Pause"), resume = Button<PauseButton>("Resume");
        pause.pauseValue = true;
        Activate(pause, resume);
        Click(pause);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(input.enabled);
        Click(resume);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(input.enabled);
    }

    [Fact]
    public void DialogShowsTheSelectedNinjaAndWidgetsFollowThePlatform()
    {
        // Character 2 selects the third ninja texture, which the changer is expected to place in
        // slot 1 of the dialog pictures.
        m_scene.m_selectedCharacter = 2;
        DialogController dialog = Inactive<DialogController>("Dialog");
        dialog.m_characterPictures = new Texture2D[2];
        DialogProtagonistChanger changer = dialog.gameObject.AddComponent<DialogProtagonistChanger>();
        changer.m_ninjas = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
        Activate(dialog);
        Assert.Same(changer.m_ninjas[2], dialog.m_characterPictures[1]);

        // On the web player all three widgets are expected inactive, including WebVisible with its
        // fields left at defaults.
        Application.platform = RuntimePlatform.OSXWebPlayer;
        PlatformVisible platform = Button<PlatformVisible>("Platform");
        platform.m_platforms = new[] { RuntimePlatform.Android };
        WebVisible web = Button<WebVisible>("Web");
        AndroidVisible android = Button<AndroidVisible>("Android");
        android.m_visibleOnAndroid = true;
        Activate(platform, web, android);
        Assert.False(platform.GetComponent<VWidget>().active || web.GetComponent<VWidget>().active || android.GetComponent<VWidget>().active);
    }

    [Fact]
    public void WidgetsScrollMoveStretchRotateAndPulse()
    {
        MainCamera();
        VWidget list = Add<VWidget>("List");
        list.screenLocation.y = 100;
        Scroll scroll = Button<Scroll>("Scroll");
        scroll.m_widgetToMove = list;
        scroll.m_maxScroll = 50;
        scroll.m_speed = 1;
        MoveWidget move = Button<MoveWidget>("Move");
        move.m_finalPosition = new Vector2(100, 0);
        move.m_time = 1;
        TextureStretch stretch = Button<TextureStretch>("Stretch");
        stretch.m_mode = TextureStretch.StrechMode.RelativeHeight;
        // 0.1 of the 720-pixel screen height is 72, twice the widget's height of 36, so a scale of
        // 2 is expected.
        stretch.m_height = 0.1f;
        stretch.GetComponent<VWidget>().screenLocation.height = 36;
        RotateTexture rotate = Inactive<VTexture>("Rotate").gameObject.AddComponent<RotateTexture>();
        rotate.speed = 90;
        VGFX pulse = Button<VGFX>("Pulse");
        pulse.m_fx = VGFX.FX.Scale;
        pulse.m_duration = 1;
        pulse.m_scaleCurve = new AnimationCurve(new Keyframe(0, 0.5f));
        AlwaysDirty dirty = Add<VWidget>("Dirty").gameObject.AddComponent<AlwaysDirty>();
        Activate(scroll, move, stretch, rotate, pulse);
        // The scale effect is started explicitly, in addition to activating its object.
        pulse.Activate();

        // The press frame plus 29 more give 30 frames, 0.5 s at 60 per second. Half of move's 1 s
        // toward x = 100 gives 50, and rotate's 90 per second gives 45.
        Input.SetMouseButton(0, true);
        Frames(1);
        Input.mousePosition = new Vector3(0, 80, 0);
        Frames(29);
        Assert.Equal(50f, list.screenLocation.y);
        Assert.Equal(50f, move.GetComponent<VWidget>().screenLocation.x, 0);
        Assert.Equal(2f, stretch.GetComponent<VWidget>().scale);
        Assert.Equal(45f, rotate.GetComponent<VTexture>().rotation, 0);
        Assert.Equal(10f, pulse.GetComponent<VWidget>().scale);
        Assert.True(dirty.GetComponent<VWidget>().dirty);
    }

    [Fact]
    public void DebugToolsLogTexturesAndCountStarts()
    {
        // A click at (640, 690) is expected to log a line starting with index 0 and the texture
        // name skin.
        PlayerDebug debug = Add<PlayerDebug>("Player");
        Make("Body", debug.transform).AddComponent<SkinnedMeshRenderer>().material.mainTexture = new Texture2D { name = "skin" };
        Input.mousePosition = new Vector3(640, 690, 0);
        Input.SetMouseButton(0, true);
        Frames(1);
        Assert.Contains("0 skin (0.0, 0.0) (1.0, 1.0)", Log);
        // Each pass adds a TestPlayerPrefs and runs a frame, and the stored count equals the pass
        // number. The value therefore survives EngineHost.Reset, which is why the World
        // constructor also calls PlayerPrefs.DeleteAll.
        for (int start = 1; start <= 2; start++)
        {
            Add<TestPlayerPrefs>("Prefs");
            Frames(1);
            Assert.Equal(start, PlayerPrefs.GetInt("TestPlayerPrefsValue"));
            EngineHost.Reset();
        }
    }
}
