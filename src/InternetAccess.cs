/*
 * Fetches the config text from m_configURL in a coroutine and keeps a successful download in
 * PlayerPrefs under LastConfig. It then reports whether it is connected, first to the callback
 * given to CheckInternet and then to every registered listener. An empty URL skips the download
 * and reports the current value. GetLastConfigText returns the stored text, or the bundled initial
 * config when none is stored. RestoreToInitialConfig clears the stored text. Instance finds the
 * object on first use and caches it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InternetAccess : MonoBehaviour {
	
	public delegate void InternetCallback(bool connected);
	
	private const string CONFIG_KEY = "LastConfig";
	
	//Config server address; empty means offline
	public string m_configURL;
	public TextAsset m_initialConfig;
	
	private bool m_internetAccess = false;
	private List<InternetCallback> m_listeners = new List<InternetCallback>();
	
	private static InternetAccess _Instance = null;
	
	public static InternetAccess Instance {
		get {
			if(_Instance == null) {
				_Instance = FindObjectOfType(typeof(InternetAccess)) as InternetAccess;
			}
			return _Instance;
		}
	}
	
	public void CheckInternet(InternetCallback callback) {
		StartCoroutine(DownloadConfig(callback));
	}
	
	IEnumerator DownloadConfig(InternetCallback callback) {
		if(m_configURL != "") {
			WWW request = new WWW(m_configURL);
			yield return request;
			
			if(string.IsNullOrEmpty(request.error)) {
				PlayerPrefs.SetString(CONFIG_KEY, request.text);
				// Nothing sets this back to false, so after one successful download a later failed
				// or skipped check still reports true.
				m_internetAccess = true;
			} else {
				Debug.Log("Config not downloaded: " + request.error);
			}
		}
		
		callback(m_internetAccess);
		foreach(InternetCallback listener in m_listeners) {
			listener(m_internetAccess);
		}
	}
	
	//The last downloaded config, else the initial one
	public string GetLastConfigText() {
		string text = PlayerPrefs.GetString(CONFIG_KEY, "");
		return text != "" ? text : m_initialConfig.text;
	}
	
	public string RestoreToInitialConfig() {
		PlayerPrefs.SetString(CONFIG_KEY, "");
		return m_initialConfig.text;
	}
	
	public bool GetInternetAccess() {
		return m_internetAccess;
	}
	
	public void RegisterListener(InternetCallback listener) {
		m_listeners.Add(listener);
	}
}
