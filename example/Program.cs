// The start: plays the engine's part for the first scene, and no more.
// Usage: dotnet run --project example [config-url]
using System.Threading;
using UnityEngine;

SceneController scene = FirstScene.Build(args.Length > 0 ? args[0] : "");
scene.gameObject.SetActive(true);

for (int frame = 0; frame < 180; frame++)
{
    EngineHost.Frame();
    Thread.Sleep(16);
}

Debug.Log("Privacy policy: " + scene.GetURL(SceneController.LegalTextType.Privacy));
Debug.Log("Cookies policy: " + scene.GetURL(SceneController.LegalTextType.Cookies));
Application.Quit();

public static class FirstScene
{
    // The project's quality levels and the "SceneController" object as the first scene holds
    // them: inactive while its fields are set; activating it awakes it.
    public static SceneController Build(string configURL)
    {
        QualitySettings.names = new[] { "ANDROID_LOW", "ANDROID_HIGH" };
        GameObject root = new GameObject("SceneController") { tag = "SceneController" };
        root.SetActive(false);
        root.AddComponent<SummaryCollector>();
        root.AddComponent<AudioSource>();
        root.AddComponent<MusicController>();
        InternetAccess internet = root.AddComponent<InternetAccess>();
        internet.m_configURL = configURL;
        internet.m_initialConfig = (TextAsset)Resources.Load("Config");
        SceneController scene = root.AddComponent<SceneController>();
        scene.m_androidLowDevices = (TextAsset)Resources.Load("AndroidLowDevices");
        return scene;
    }
}
