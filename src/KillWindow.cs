/*
 * On its first frame outside the web player, fills the warning texts from PlayerPrefs. It shows
 * and activates the window only if the stored KillSwitch string parses as true, then disables
 * itself.
 */
using System;
using UnityEngine;

public class KillWindow : MonoBehaviour {
	
	private bool firstUpdate = false;
	
	public VLabel m_Tittle;
	public VLabel m_Text;
	public VButton m_Button;
	
	// Use this for initialization
	void Start () 
	{
		if (Application.isWebPlayer) 
		{
			enabled = false;
			return;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!firstUpdate) 
		{
			firstUpdate = true;
			
			m_Tittle.text = PlayerPrefs.GetString("Warning", "warning");
			m_Text.text = PlayerPrefs.GetString("KillSwitchText", "killswitchtext");
			m_Button.text = PlayerPrefs.GetString("Ok", "OK");
			
			bool killswitch = false;
			// A missing or unparsable value leaves killswitch false, so the window stays hidden.
			Boolean.TryParse(PlayerPrefs.GetString("KillSwitch", Convert.ToString(false)), out killswitch);
			
			VWidget widget = GetComponent<VWidget>();
	
			widget.active = killswitch;
			widget.visible = killswitch;
			
			if (killswitch) 
			{
				Window window = GetComponent<Window>();
				window.Activate();
			}
			
			enabled = false;
		}
	}
}
