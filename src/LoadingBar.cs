using UnityEngine;

public class LoadingBar : MonoBehaviour {

	private SceneController m_sceneController;
	private VFillingBar m_bar;
	
	// Use this for initialization
	void Awake () {
		
		m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
		m_bar = GetComponent<VFillingBar>();
		
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log ("Loading with progress: " + m_sceneController.GetProgress());
		m_bar.currentValue = m_sceneController.GetProgress();
	}
}
