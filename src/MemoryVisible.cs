/*
 * Shows the widget only if the scene controller reports enough memory.
 */
using UnityEngine;

public class MemoryVisible : MonoBehaviour {
	
	void Start () {
		GetComponent<VWidget>().active = 
			GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().HasEnoughMemory();
	}
}
