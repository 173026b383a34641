/*
 * Runs an action only for a long press. Update records when the left or right mouse button went
 * down, and OnClick acts only if more than m_seconds have passed since then.
 */
using UnityEngine;

public class PressWhileButton : MonoBehaviour 
{
	public enum Action
	{
		OpenUrl,
		OpenWindow
	}

	public float 		m_seconds;
	public Action 		m_action;
	public string 		m_url;
	public Window    	m_closeWindow;
	public Window    	m_closeAdditionalWindow;
	public Window    	m_openWindow;
	
	private float 		m_pressStart;
	
	void				Update()
	{
		if( Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) )
		{
			m_pressStart = Time.time;
		}
	}
	
	void			OnClick()
	{
		// With m_seconds 3 and a press at 10 s, a click at 13.5 s passes and one at 12 s is
		// ignored; m_closeWindow and m_openWindow must then be assigned.
		if( Time.time > m_pressStart + m_seconds )
		{
			switch( m_action )
			{
				case Action.OpenUrl:
					Application.OpenURL( m_url );
					break;
			}

			m_closeWindow.GetComponent<VWidget>().active = false;

            if( m_closeAdditionalWindow != null )
			    m_closeAdditionalWindow.GetComponent<VWidget>().active = false;
			m_openWindow.GetComponent<VWidget>().active = true;
			m_openWindow.Activate();
		}
	}
}
