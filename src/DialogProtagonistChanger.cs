/*
 * Sets the dialog's second character picture to the ninja texture for the character selected in
 * the scene controller.
 */
using UnityEngine;

public class DialogProtagonistChanger : MonoBehaviour {
	
	public Texture2D[] m_ninjas;
	
	private SceneController m_sceneController;
	
	void Awake () {
		
		m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
		
		if(m_sceneController == null) {
			Debug.LogError("SceneController not found in " + GameObject.FindGameObjectWithTag("SceneController").name);
			return;
		}
		
			// m_selectedCharacter indexes m_ninjas directly, so the array needs an entry for every
			// selectable character.
			GetComponent<DialogController>().m_characterPictures[1] = m_ninjas[m_sceneController.m_selectedCharacter];
	}
}
