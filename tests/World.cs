/*
 * Provides the base for every test and a set of static helpers. The constructor resets the engine,
 * clears PlayerPrefs, captures Console output, and fixes the platform, memory size, device model,
 * screen size and locale; Dispose puts the console back. The helpers create GameObjects, often
 * inactive so that public fields can be set before activation. They also click VButtons, step
 * frames at 1/60 s, press keys, and write temp files and configs.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test begins at a new start: an empty world, empty PlayerPrefs, a known device, and its own log.
public abstract class World : IDisposable
{
    readonly StringWriter m_log = new StringWriter();
    readonly TextWriter m_console = Console.Out;

    protected World()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        // Console output goes to m_log, which Log returns, until Dispose restores the saved
        // writer.
        Console.SetOut(m_log);
        Application.platform = RuntimePlatform.Android;
        SystemInfo.systemMemorySize = 1024;
        SystemInfo.deviceModel = "Test Phone";
        Screen.SetResolution(1280, 720, true);
        Locale.init("en");
    }

    public void Dispose() { Console.SetOut(m_console); }

    protected string Log { get { return m_log.ToString(); } }

    // The SceneController object, joined as the example joins it.
    protected static SceneController Boot(string configUrl = "", string forceLang = "")
    {
        SceneController scene = FirstScene.Build(configUrl);
        // m_forceLang is set while the object is still inactive, before it is activated.
        scene.m_forceLang = forceLang;
        scene.gameObject.SetActive(true);
        return scene;
    }

    protected static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        return made;
    }

    // A component whose fields are set before its Awake, as a scene holds it.
    protected static T Inactive<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component, new()
    {
        GameObject made = Make(name, parent, tag);
        made.SetActive(false);
        return made.AddComponent<T>();
    }

    // Activating their objects awakes them.
    protected static void Activate(params Component[] components)
    {
        foreach (Component c in components) c.gameObject.SetActive(true);
    }

    // A button's script, inactive until its fields are set.
    protected static T Button<T>(string name) where T : MonoBehaviour, new()
    {
        return Inactive<VButton>(name).gameObject.AddComponent<T>();
    }

    protected static void Click(Component button) { button.GetComponent<VButton>().Click(); }

    protected static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component, new()
    {
        return Make(name, parent, tag).AddComponent<T>();
    }

    protected static Camera MainCamera()
    {
        return Add<Camera>("Camera", null, "MainCamera");
    }

    /// <summary>
    /// The default step is 1/60 s, so 60 frames equal one second in the timing tests.
    /// </summary>
    protected static void Frames(int count, float deltaTime = 1.0f / 60.0f)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame(deltaTime);
    }

    // Frames until a download or the like is done.
    protected static void Until(Func<bool> done)
    {
        // Runs at most 500 frames with 5 ms sleeps, about 2.5 s of wall time, so background work
        // can progress. The final assert fails the test if done is still false.
        for (int i = 0; i < 500 && !done(); i++)
        {
            EngineHost.Frame();
            Thread.Sleep(5);
        }
        Assert.True(done());
    }

    protected static void Press(KeyCode key)
    {
        // The key is held for one frame and released for the next, so scripts see a single press.
        Input.SetKey(key, true);
        EngineHost.Frame();
        Input.SetKey(key, false);
        EngineHost.Frame();
    }

    protected static string TempFile(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        // The path is returned as a file URI so it can serve as a download URL.
        return new Uri(path).AbsoluteUri;
    }

    protected static string Config(string privacy, string killSwitch = "0", string minimumVersion = "1.0.0")
    {
        // Loads the Config resource and replaces its privacy URL, killswitch and minimumversion
        // values. Each search string must match the resource exactly, or Replace leaves that value
        // unchanged.
        return ((TextAsset)Resources.Load("Config")).text
            .Replace("http://localhost:8080/legal/privacy.html", privacy)
            .Replace("<killswitch>0<", "<killswitch>" + killSwitch + "<")
            .Replace("<minimumversion>1.0.0<", "<minimumversion>" + minimumVersion + "<");
    }
}
