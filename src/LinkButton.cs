/*
 * Opens the configured URL when the button is clicked.
 */
using UnityEngine;

public class LinkButton : MonoBehaviour {
	
	public string m_url;
	
	void OnClick () {
		Application.OpenURL(m_url);
	}
}
