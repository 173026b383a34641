/*
 * Each frame, reads the face shown on each CheatFace button, packs the faces into a decimal number
 * and looks that number up in m_cheats. A match shows the translated name from the player's
 * m_cheatNames at the same index and enables this button. A click then triggers the player cheat
 * whose enum value equals that index.
 */
using UnityEngine;

public class ActivateCheatButton : MonoBehaviour {
	public CheatFace[] m_buttons;
	public VLabel m_statusLabel;
	
	public int[] m_cheats;	
	public VWidget m_disableButton;
	
	private VButton myButton;
	private PlayerController m_playerController;
	
	private int foundIn = -1;
	private bool codeAvailable = false;
	private bool m_initialized = false;
	
	void Awake () {
		m_playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		myButton = GetComponent<VButton>();
		
		if(m_playerController == null) {
			Debug.LogError("PlayerController not found in " + GameObject.FindGameObjectWithTag("Player").name);
			return;
		}
		
		m_initialized = true;
	}
	
	void Update () {
		
		if(!m_initialized) {
			return;
		}
		
		int selCheat = 0;
		for(int cont = 0; cont < m_buttons.Length; cont++) {
			// Each face index plus one becomes one decimal digit, with the first button most
			// significant: faces 0, 2, 1 on three buttons give 1*100 + 3*10 + 2*1 = 132.
			selCheat +=	(m_buttons[cont].m_currentFace + 1) * (int)Mathf.Pow(10,m_buttons.Length - cont - 1); 
		}
		
		foundIn = -1;
		
		// There is no break, so if codes are duplicated the last matching index wins.
		for(int cont = 0; cont < m_cheats.Length; cont++) {
			if(selCheat == m_cheats[cont]) {
				foundIn = cont;
			}
		}
		
		if(foundIn != -1) {
			m_statusLabel.text = Locale.Instance.Translate(m_playerController.m_cheatNames[foundIn]);
			codeAvailable = true;
		} else {
			m_statusLabel.text = Locale.Instance.Translate("---");
			codeAvailable = false;
		}
			
		
		if(myButton.active) {
			if(!codeAvailable) {
				myButton.active = false;
			}
		} else {
			if(codeAvailable) {
				myButton.active = true;
			}
		}
	}
	
	void OnClick () {
		
		if(!m_initialized) {
			return;
		}
		
		if(!codeAvailable) {
			return;
		}
		
		if(foundIn == -1) {
			return;
		}
		
		// The cheat enum is cast from the array index, so m_cheats, m_cheatNames and the Cheat
		// enum must list cheats in the same order.
		m_playerController.DoCheat((PlayerController.Cheat)foundIn);
	}
}
