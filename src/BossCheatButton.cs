/*
 * Each click flips the scene controller's boss cheat flag. The label then names the action the
 * next click will take.
 */
using UnityEngine;

public class BossCheatButton : MonoBehaviour {
	
	private SceneController m_sceneController;
	private VButton m_button;
	
	private bool m_initialized = false;
	
	void Awake () {
		
		m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
		
		if(m_sceneController == null) {
			Debug.LogError("SceneController not found in " + GameObject.FindGameObjectWithTag("SceneController").name);
			return;
		}
		
		m_button = GetComponent<VButton>();
		
		if(m_button == null) {
			Debug.LogError("VButton not found");
			return;
		}
		
		m_initialized = true;
	}

	
	void OnClick () {
	
		// If Awake did not find the scene controller or the button, clicks do nothing.
		if(!m_initialized) {
			return;
		}
		
		m_sceneController.m_bossCheat = !m_sceneController.m_bossCheat;
		
		m_button.text = (m_sceneController.m_bossCheat)?"Deact. Boss":"Act. Boss";
	}
}
