// The start: plays the engine's part for the first scene, and no more.
// Usage: dotnet run --project example [config-url]
using System.Threading;
using UnityEngine;

QualitySettings.names = new[] { "ANDROID_LOW", "ANDROID_HIGH" };

// As the scene holds it: inactive while its fields are set, then awoken.
GameObject root = new GameObject("SceneController") { tag = "SceneController" };
root.SetActive(false);
root.AddComponent<SummaryCollector>();
root.AddComponent<AudioSource>();
root.AddComponent<MusicController>();
InternetAccess internet = root.AddComponent<InternetAccess>();
internet.m_configURL = args.Length > 0 ? args[0] : "";
internet.m_initialConfig = (TextAsset)Resources.Load("Config");
SceneController scene = root.AddComponent<SceneController>();
scene.m_androidLowDevices = (TextAsset)Resources.Load("AndroidLowDevices");
root.SetActive(true);

for (int frame = 0; frame < 180; frame++)
{
    EngineHost.Frame();
    Thread.Sleep(16);
}

Debug.Log("Privacy policy: " + scene.GetURL(SceneController.LegalTextType.Privacy));
Debug.Log("Cookies policy: " + scene.GetURL(SceneController.LegalTextType.Cookies));
Application.Quit();
