/*
 * Debug overlay with one button. Each press logs the texture name, offset and scale of every
 * skinned mesh under this object, prefixed with a press counter.
 */
using UnityEngine;

public class PlayerDebug : MonoBehaviour {
	
	int DebugCount = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		Rect rect = new Rect(Screen.width/2 - 50, 10 , 100, 50);
	
		if(GUI.Button(rect, "Flikering")) {
			fliker ();
		}
	
	}
	
	void fliker() {
		SkinnedMeshRenderer[] relatives = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach(SkinnedMeshRenderer item in relatives) {
			// The counter groups together the log lines from the same press.
			string log = string.Empty + DebugCount + " "; 
			log += item.material.mainTexture.name;
			log += " " + item.material.mainTextureOffset.ToString ();
			log += " " + item.material.mainTextureScale.ToString ();
			
			Debug.LogWarning (log);
		}
		DebugCount++;
	}
}
