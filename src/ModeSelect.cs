/*
 * Mode button. On click it writes its story-mode and digiverse flags into the scene controller,
 * prepares the matching progress summary and logs the chosen mode to tracking.
 */
using UnityEngine;

public class ModeSelect : MonoBehaviour {
	
	public bool m_historyMode;
	public bool m_digiverse;
	
	private SceneController m_sceneController = null;
	
	void Awake() {
		m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
	}
	
	void OnClick() {
		GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().m_historyMode = m_historyMode;
		GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().m_digiverse = m_digiverse;
		
		//If enabled and defeated, we must reset the summary
		if(m_historyMode && m_digiverse) {
			// In story digiverse mode, a defeated boss resets progress to checkpoint 0, clears the
			// flag and saves; otherwise the saved digiverse progress is loaded.
			if(m_sceneController.m_bossDefeatedDigi) {
				GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().ResetSummary();
				m_sceneController.m_lastCheckpointReachedDigi = 0;
				
				m_sceneController.m_bossDefeatedDigi = false;
				
				GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().SaveSummaryDigiverse();
			}else{
				GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().LoadSummaryDigiverse();
			}
		}else if(m_historyMode && !m_digiverse) {
			// The overworld works the same way, with its own checkpoint, boss flag and save.
			if(m_sceneController.m_bossDefeated) {
				GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().ResetSummary();
				m_sceneController.m_lastCheckpointReached = 0;
					
				m_sceneController.m_bossDefeated = false;
				
				GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().SaveSummaryOverworld();
			}else{
				GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().LoadSummaryOverworld();
			}
		}else{
			// Any non-story selection always starts from an empty summary.
			GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().ResetSummary();
		}
		
		LogSelection();
	}
	
	public void LogSelection () {
		System.Collections.Generic.Dictionary<string, string> data = new System.Collections.Generic.Dictionary<string, string>();
		// Any selection that is not story mode is logged as infinite.
		data.Add("mode", (m_historyMode == true)? "story":"infinite");
		Tracking.instance.Log("Mode Selection", data);
	}   
}
