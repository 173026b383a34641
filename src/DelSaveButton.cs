/*
 * When clicked, asks the scene controller to erase saved data.
 */
using UnityEngine;

public class DelSaveButton : MonoBehaviour {
	
	void OnClick () {
		GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().EraseData();
	}
}
