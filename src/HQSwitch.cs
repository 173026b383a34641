/*
 * Button that shows and toggles the scene controller's high-quality flag. Start sets the
 * background texture and translated label from the current flag, and each click flips the flag and
 * refreshes both in the same way.
 */
using UnityEngine;

public class HQSwitch : MonoBehaviour {
	
	public Texture2D m_onButtonTexture;
	public Texture2D m_offButtonTexture;
	//One the locale dictionary
	public string m_hqText;
	/// <summary>
	/// Both texts are locale keys, passed through Locale.Instance.Translate before display.
	/// </summary>
	public string m_lqText;
	
	private VButton m_button;
	private SceneController m_sceneController;
	
	private bool m_initialized = false;
	
	// Use this for initialization
	void Start () {
		
		m_button = GetComponent<VButton>();
		
		if(m_button == null) {
			Debug.LogError("VButton not found");
			return;
		}
		
		m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
		
		if(m_sceneController == null) {
			Debug.LogError("SceneController not found");
			return;
		}
		
		if(m_sceneController.m_hq) {
			m_button.style.normal.background = m_onButtonTexture;
			m_button.text = Locale.Instance.Translate(m_hqText);
		} else {
			m_button.style.normal.background = m_offButtonTexture;
			m_button.text = Locale.Instance.Translate(m_lqText);
		}
		
		m_initialized = true;
	}
	
	void OnClick () {
		
		// Clicks do nothing if Start did not find the button or the scene controller.
		if(!m_initialized) {
			return;
		}
		
		// The flag lives on the scene controller, so other code that reads m_hq sees the change.
		m_sceneController.m_hq = !m_sceneController.m_hq;
		
		if(m_sceneController.m_hq) {
			m_button.style.normal.background = m_onButtonTexture;
			m_button.text = Locale.Instance.Translate(m_hqText);
		} else {
			m_button.style.normal.background = m_offButtonTexture;
			m_button.text = Locale.Instance.Translate(m_lqText);
		}
	}
}
