/*
 * Loads one language's texts from an XML resource into a key-to-text map held in a single static
 * instance. Instance builds it on first use from the system language: Spanish gives es and
 * anything else gives en. Calling init with a language replaces the instance. A missing resource
 * leaves the map empty, so Translate then returns every key unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Texts of one language, read from the resource Locale/&lt;code&gt;: &lt;text key="..."&gt;translation&lt;/text&gt;.
/// </summary>
public class Locale {
	
	private static Locale _Instance = null;
	
	private string m_language;
	private Dictionary<string, string> m_texts = new Dictionary<string, string>();
	
	public static Locale Instance {
		get {
			if(_Instance == null) {
				init();
			}
			return _Instance;
		}
	}
	
	public static void init() {
		init(Application.systemLanguage == SystemLanguage.Spanish ? "es" : "en");
	}
	
	public static void init(string language) {
		_Instance = new Locale();
		_Instance.m_language = language;
		
		TextAsset texts = (TextAsset)Resources.Load("Locale/" + language);
		if(texts == null) {
			Debug.Log("No texts for language " + language);
			return;
		}
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(texts.text);
		foreach(XmlElement text in xmlDoc.GetElementsByTagName("text")) {
			// A key that appears twice keeps the later text.
			_Instance.m_texts[text.GetAttribute("key")] = text.InnerText;
		}
	}
	
	//The key itself where the language has no text for it
	public string Translate(string key) {
		string text;
		return m_texts.TryGetValue(key, out text) ? text : key;
	}
	
	public string GetLanguageString() {
		return m_language;
	}
}
