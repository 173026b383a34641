/*
 * Shows the widget only while the shown power-up matches m_powerUp.
 */
using UnityEngine;

public class PowerShow : MonoBehaviour 
{
	public PlayerController.PowerUp		m_powerUp;
    private VWidget		                m_widget;

    private bool                        m_initilized;

	// Use this for initialization
	void Awake() 
	{
        m_widget = GetComponent<VWidget>();

        if( m_widget == null )
        {
            Debug.LogError( "VWidget not found on " + gameObject.name );
            return;
        }

		m_widget.active = false;
        m_initilized = true;
	}

	void			ShowPowerUp( PlayerController.PowerUp powerUp  )
	{
        if( !m_initilized ) return; 

        // PowerUpCount acts as a wildcard: a widget set to it shows for any power-up except None,
        // while one set to Shield shows only for Shield.
        m_widget.active = ( powerUp == m_powerUp || m_powerUp == PlayerController.PowerUp.PowerUpCount && powerUp != PlayerController.PowerUp.None );
        m_widget.SetDirty();
	}
}
