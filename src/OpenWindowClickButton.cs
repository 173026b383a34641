/*
 * Chooses on click between switching windows and passing the click on to another button. The
 * condition comes from m_comparisonType: a fixed true or false, or SceneController's
 * m_bossDefeatedOnce flag. When it is false, OnClick is sent to m_buttonToClick so that button's
 * own handlers run instead.
 */
using UnityEngine;

public class OpenWindowClickButton : MonoBehaviour 
{
    public enum BoolType
    {
        DigiverseAvailable,
        AlwaysTrue,
        AlwaysFalse
    }

    public BoolType m_comparisonType;

    public Window   m_openWindow;
    public bool     m_changeOpenActive;
    public Window   m_closeWindow;
    public VButton  m_buttonToClick;

	void            OnClick()
	{
            bool openWindow = false;

            switch( m_comparisonType )
            {
                case BoolType.AlwaysFalse:
                    openWindow = false;
                    break;
                case BoolType.AlwaysTrue:
                    openWindow = true;
                    break;
                case BoolType.DigiverseAvailable:
                    // The SceneController is looked up on every click rather than cached.
                    openWindow = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>().m_bossDefeatedOnce;
                    break;
            }

            if( openWindow )
            {
                if( m_openWindow )
                    m_openWindow.Activate();

                if( m_changeOpenActive && m_openWindow )
                    m_openWindow.GetComponent<VWidget>().active = true;

                if( m_closeWindow )
                {
                    m_closeWindow.GetComponent<VWidget>().active = false;
                }
            }
            else
            {
                // SendMessage delivers OnClick to every script on the target button's object;
                // m_buttonToClick must be assigned whenever the outcome can be false.
                m_buttonToClick.SendMessage("OnClick");
            }


	}
}
