/*
 * Blinks a widget for m_blinkTime seconds after a power-up is shown, and hides it at once for
 * PowerUp.None.
 */
using UnityEngine;

public class PowerBgShow : MonoBehaviour 
{
	public float 		    m_blinkTime;
	public float            m_blinkFreq;
    private VWidget		    m_widget;

	private bool		    m_on;
	private float		    m_onTime;
    private bool            m_initilized;

	// Use this for initialization
	void Awake() 
	{
        m_widget = GetComponent<VWidget>();

        if( m_widget == null )
        {
            Debug.LogError( "VWidget not found on " + gameObject.name );
            return;
        }

		m_on = false;
		m_widget.active = false;

        m_initilized = true;
	}

    void Update()
    {
        if( m_on )
	    {
            // Visible while the sine is positive: with m_blinkFreq 2 the period is 1 second, so
            // the widget is on for the first half and off for the second.
            m_widget.active = Mathf.Sin( Mathf.PI * m_blinkFreq * Time.time ) > 0.0f;

		    // The time is measured from the last ShowPowerUp call, so a new power-up restarts the
		    // full blink time.
		    if( Time.time > m_onTime + m_blinkTime )
            {
                m_widget.active = false;
			    m_on = false;
            }
	    }
    }

	void			ShowPowerUp( PlayerController.PowerUp powerUp  )
	{
        if( !m_initilized ) return; 
        
        m_on = !( powerUp == PlayerController.PowerUp.None );

        if( m_on )
        {
		    m_onTime = Time.time;
        }
        else
        {
            m_widget.active = false;
        }

	}
}
