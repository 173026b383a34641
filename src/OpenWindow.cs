/*
 * On click, activates one window, optionally marks it active, hides another, then marks the opened
 * widget dirty; each step is skipped when its window is unassigned.
 */
using UnityEngine;

public class OpenWindow : MonoBehaviour 
{
	public Window 		m_openWindow;
	public bool         m_changeOpenActive;
	public Window       m_closeWindow;

	void            OnClick()
	{
        // Activate greys the buttons of every other registered window and enables this window's
        // buttons.
        if( m_openWindow )
            m_openWindow.Activate();

        if( m_changeOpenActive && m_openWindow )
            m_openWindow.GetComponent<VWidget>().active = true;

        if( m_closeWindow )
        {
            m_closeWindow.GetComponent<VWidget>().active = false;
        }

		if( m_openWindow )
			m_openWindow.GetComponent<VWidget>().SetDirty();
	}
}
