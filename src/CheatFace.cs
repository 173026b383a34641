/*
 * Each click moves this button on to its next face texture, wrapping round; ActivateCheatButton
 * reads the current index.
 */
using UnityEngine;

public class CheatFace : MonoBehaviour {
	
	public Texture2D[] m_faces;
	
	[System.NonSerialized]
	public int m_currentFace = 0;
	
	private VButton m_button;
	
	void Awake() {
		m_button = GetComponent<VButton>();
	}
	
	void OnClick () {
		m_currentFace = (m_currentFace + 1) % m_faces.Length;
		
		m_button.style.normal.background = m_faces[m_currentFace];
	}
}
