/*
 * Drives the menu scripts through the World helpers. Each test builds GameObjects by hand, sets a
 * script's public fields while its object is inactive, and then activates it. It then clicks
 * buttons or advances frames, and checks widget flags, audio mute state, SceneController fields or
 * the captured log. The constructor boots a SceneController before every test. Tests set its
 * fields, such as m_bossDefeatedOnce, to steer a script, or read them, such as m_sound, to observe
 * one. Order within a test matters: fields are filled before Activate, and assertions come after
 * the Click or Frames call that lets the script run.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    /// <summary>
    /// Set by the constructor after the base constructor has reset the engine. Because xUnit builds
    /// a new instance for each test, every test gets its own controller.
    /// </summary>
    readonly SceneController m_scene;

    public MenuTests() { m_scene = Boot(); }

    [Fact]
    public void SoundButtonMutesPlayerAndMusic()
    {
        // The object is tagged Player and carries a PlayerController. The test expects the sound
        // button to mute this AudioSource along with the scene's own.
        AudioSource voice = Make("Player", null, "Player").AddComponent<PlayerController>().gameObject.AddComponent<AudioSource>();
        SoundButton sound = Button<SoundButton>("Sound");
        // The speaker child holds the VTexture whose texture the sound-off click is expected to
        // replace with m_offSpeakerTexture.
        Make("Speaker", sound.transform).AddComponent<VTexture>();
        sound.m_offSpeakerTexture = new Texture2D();
        sound.m_soundOff = "Sound off";
        Activate(sound);
        Mute mute = Button<Mute>("Mute");
        mute.m_normalMute = new Texture2D();
        Activate(mute);

        // The first click turns sound off: the scene flag goes false, both sources mute, and the
        // texture and button text take their off values. The second click restores the flag and
        // unmutes the player.
        Click(sound);
        Assert.False(m_scene.m_sound);
        Assert.True(voice.mute && m_scene.GetComponent<AudioSource>().mute);
        Assert.Same(sound.m_offSpeakerTexture, sound.GetComponentInChildren<VTexture>().texture);
        Assert.Equal("Sound off", sound.GetComponent<VButton>().text);
        Click(sound);
        Assert.True(m_scene.m_sound && !voice.mute);

        // Successive clicks toggle the button's normal background between m_normalMute and null.
        Click(mute);
        Assert.Same(mute.m_normalMute, mute.GetComponent<VButton>().style.normal.background);
        Click(mute);
        Assert.Null(mute.GetComponent<VButton>().style.normal.background);
    }

    [Fact]
    public void LegalLinksOpenAndLegalTextsDownload()
    {
        // Resets again so the scene built below, reading its own config, is the only controller.
        EngineHost.Reset();
        // The inner TempFile holds the privacy text, and Config points the privacy URL at it. The
        // outer TempFile holds that config, so configUrl is a file URI.
        SceneController scene = Boot(TempFile(Config(TempFile("Privacy text"))));
        // Waits until internet access is reported before any click or download.
        Until(() => InternetAccess.Instance.GetInternetAccess());
        OpenURLButton privacy = Button<OpenURLButton>("Privacy");
        // m_url is the key PrivacyPolicy rather than an address. The click is expected to open the
        // URL the scene returns for LegalTextType.Privacy.
        privacy.m_url = "PrivacyPolicy";
        Activate(privacy);
        Click(privacy);
        Assert.Contains("OpenURL: " + scene.GetURL(SceneController.LegalTextType.Privacy), Log);
        LinkButton link = Button<LinkButton>("Link");
        link.m_url = "http://localhost/help";
        Activate(link);
        Click(link);
        Assert.Contains("OpenURL: http://localhost/help", Log);

        // cookiesText starts at the sentinel none because null is the expected result for cookies.
        // Until therefore waits for the value to leave the sentinel, not for it to become
        // non-null.
        string privacyText = null, cookiesText = "none";
        scene.StartCoroutine(scene.GetLegalText(SceneController.LegalTextType.Privacy, t => privacyText = t));
        scene.StartCoroutine(scene.GetLegalText(SceneController.LegalTextType.Cookies, t => cookiesText = t));
        Until(() => privacyText != null && cookiesText != "none");
        Assert.Equal("Privacy text", privacyText);
        Assert.Null(cookiesText);
        Assert.Contains("While legal text", Log);

        // The locale is switched to Spanish before TermsText starts. The label is read one frame
        // after activation.
        Locale.init("es");
        TermsText terms = Inactive<VLabel>("Terms").gameObject.AddComponent<TermsText>();
        terms.m_baseName = "Terms";
        Activate(terms);
        Frames(1);
        Assert.Equal("Terms of use: placeholder text.", terms.GetComponent<VLabel>().text);
    }

    /// <summary>
    /// Builds an inactive window tagged VisualGUI with a VWidget, a Window carrying the given
    /// m_beginActive, and a VButton as its first child. For T = Window it returns the Window just
    /// added; otherwise it adds a T beside it.
    /// </summary>
    static T WindowWith<T>(string name, bool beginActive = false) where T : MonoBehaviour, new()
    {
        GameObject window = Make(name, null, "VisualGUI");
        window.SetActive(false);
        window.AddComponent<VWidget>();
        window.AddComponent<Window>().m_beginActive = beginActive;
        Add<VButton>(name + "Button", window.transform);
        return window.GetComponent<T>() ?? window.AddComponent<T>();
    }

    /// <summary>
    /// Child 0 is the button WindowWith adds. Its greyed flag is how the tests tell which windows
    /// are greyed out.
    /// </summary>
    static VButton ButtonOf(Component window) { return window.transform.GetChild(0).GetComponent<VButton>(); }

    /// <summary>
    /// Each row gives the minimum version, the kill switch, whether the platform is the web player,
    /// and whether the old-version and kill windows are expected shown. On Android with 9.0.0, only
    /// one window shows, chosen by the kill switch. Version 1.0.0 shows neither, and the web player
    /// shows neither even with the kill switch on.
    /// </summary>
    [Theory]
    [InlineData("9.0.0", "False", false, true, false)]
    [InlineData("9.0.0", "True", false, false, true)]
    [InlineData("1.0.0", "False", false, false, false)]
    [InlineData("9.0.0", "True", true, false, false)]
    public void VersionAndKillWindowsFollowTheConfig(string minimum, string killSwitch, bool web, bool oldShown, bool killShown)
    {
        Application.platform = web ? RuntimePlatform.OSXWebPlayer : RuntimePlatform.Android;
        PlayerPrefs.SetString("MinimumVersion", minimum);
        PlayerPrefs.SetString("KillSwitch", killSwitch);
        PlayerPrefs.SetString("Warning", "Heads up");
        OldVersionWindow old = WindowWith<OldVersionWindow>("Old");
        old.m_Tittle = Add<VLabel>("Title");
        old.m_Text = Add<VLabel>("OldText");
        old.m_Button = ButtonOf(old);
        KillWindow kill = WindowWith<KillWindow>("Kill");
        // Both windows share one title label.
        kill.m_Tittle = old.m_Tittle;
        kill.m_Text = Add<VLabel>("KillText");
        kill.m_Button = ButtonOf(kill);
        Activate(old, kill);
        // After two frames both scripts are expected to have disabled themselves. The Warning pref
        // becomes the title on Android, and the title stays empty on the web player.
        Frames(2);
        Assert.Equal(oldShown, old.GetComponent<VWidget>().active && old.GetComponent<VWidget>().visible && !ButtonOf(old).greyed);
        Assert.Equal(killShown, kill.GetComponent<VWidget>().active && !ButtonOf(kill).greyed);
        Assert.Equal(web ? "" : "Heads up", old.m_Tittle.text);
        Assert.False(old.enabled || kill.enabled);
    }

    [Fact]
    public void WindowsGreyTheOthersAndButtonsOpenThem()
    {
        Window first = WindowWith<Window>("First", true), second = WindowWith<Window>("Second");
        // first begins active and always dirty. After one frame only its widget is dirty, and
        // second's button is greyed.
        first.m_alwaysDirty = true;
        Activate(first, second);
        Frames(1);
        Assert.True(first.GetComponent<VWidget>().dirty && !second.GetComponent<VWidget>().dirty);
        Assert.False(ButtonOf(first).greyed);
        Assert.True(ButtonOf(second).greyed);

        OpenWindow open = Button<OpenWindow>("Open");
        open.m_openWindow = second;
        // With m_changeOpenActive set, one click closes first and opens second. This swaps which
        // button is greyed and deactivates first's widget.
        open.m_changeOpenActive = true;
        open.m_closeWindow = first;
        Activate(open);
        Click(open);
        Assert.True(ButtonOf(first).greyed);
        Assert.False(ButtonOf(second).greyed);
        Assert.False(first.GetComponent<VWidget>().active);
    }

    [Fact]
    public void DigiverseButtonOpensItsWindowOnlyAfterTheBoss()
    {
        Window window = WindowWith<Window>("Digiverse");
        Activate(window);
        ShowWidget fallback = Button<ShowWidget>("Fallback");
        fallback.m_widget = Add<VWidget>("Locked");
        Activate(fallback);
        OpenWindowClickButton button = Button<OpenWindowClickButton>("DigiverseButton");
        button.m_openWindow = window;
        button.m_buttonToClick = fallback.GetComponent<VButton>();
        Activate(button);

        // Before m_bossDefeatedOnce is set, the click leaves the window greyed and the fallback
        // widget inactive. After it is set, the same click ungreys the window.
        Click(button);
        Assert.True(ButtonOf(window).greyed);
        Assert.False(fallback.m_widget.active);
        m_scene.m_bossDefeatedOnce = true;
        Click(button);
        Assert.False(ButtonOf(window).greyed);
    }

    [Fact]
    public void InitialLoadingFillsItsBarThenHandsOverToTheRootWindow()
    {
        Window root = WindowWith<Window>("Root");
        Activate(root);
        InitialLoadingWindow loading = WindowWith<InitialLoadingWindow>("Loading");
        Make("Bar", loading.transform).AddComponent<VFillingBar>();
        // A linear curve from 0 to 1. 75 frames of 1/60 s are 1.25 s, at which point the bar is
        // expected near 0.5 at one decimal and root stays greyed. After 175 frames, about 2.9 s,
        // loading is inactive and root is ungreyed.
        loading.FakeLoadingCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        loading.RootWindow = root;
        Activate(loading);
        Frames(75);
        Assert.Equal(0.5f, loading.GetComponentInChildren<VFillingBar>().currentValue, 1);
        Assert.True(ButtonOf(root).greyed);
        Frames(100);
        Assert.False(loading.GetComponent<VWidget>().active);
        Assert.False(ButtonOf(root).greyed);
    }

    [Fact]
    public void PressWhileButtonActsOnlyAfterItsHold()
    {
        Window from = WindowWith<Window>("From", true), to = WindowWith<Window>("To");
        Activate(from, to);
        PressWhileButton button = Button<PressWhileButton>("Hold");
        button.m_seconds = 2;
        button.m_url = "http://localhost/secret";
        button.m_closeWindow = from;
        button.m_openWindow = to;
        Activate(button);
        // 130 idle frames pass before the press. Because the click after 60 held frames still does
        // nothing, unheld time is shown not to count toward the hold.
        Frames(130);
        Input.SetMouseButton(0, true);
        // After 60 held frames, 1 s of the 2 s hold, the click is ignored. After 130 held frames,
        // about 2.17 s, the click closes from, ungreys to and opens m_url.
        Frames(60);
        Click(button);
        Assert.True(from.GetComponent<VWidget>().active);
        Frames(70);
        Click(button);
        Assert.False(from.GetComponent<VWidget>().active);
        Assert.False(ButtonOf(to).greyed);
        Assert.Contains("OpenURL: http://localhost/secret", Log);
    }
}
