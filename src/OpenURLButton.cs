/*
 * Opens a URL when clicked, first turning two placeholder keys into real addresses through
 * SceneController.
 */
using UnityEngine;

public class OpenURLButton : MonoBehaviour 
{
    public string               m_url;
    private SceneController     m_sceneController;

	void            Awake () 
    {
	    m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
	}

    void OnClick()
    {
		// The key is overwritten in m_url, so later clicks open the resolved URL without looking
		// it up again.
		if (m_url == "CookiesPolicy") {
			m_url = m_sceneController.GetURL(SceneController.LegalTextType.Cookies);
		}
		if( m_url == "PrivacyPolicy" ) {
			m_url = m_sceneController.GetURL(SceneController.LegalTextType.Privacy);
		}
        Application.OpenURL(m_url);
    }
}
