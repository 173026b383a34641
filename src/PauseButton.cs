/*
 * Pauses or resumes the game on click: with pauseValue true it stops time and disables the
 * player's InputHandler, with false it restores time scale 1 and input.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{	
	public bool			pauseValue;
    private InputHandler   m_input;
    private bool        m_initialized;

	void			Awake()
	{
		m_input = GameObject.FindGameObjectWithTag( "Player" ).GetComponent<InputHandler>();
        if( m_input == null )
        {
            Debug.LogError( "InputHandler not found on " + GameObject.FindGameObjectWithTag( "Player" ).name );
            return;
        }

        m_initialized = true;
	}
	
	void			OnClick()
	{
        // If Awake found no InputHandler, clicks are ignored.
        if( !m_initialized ) return; 
        
        m_input.enabled = !pauseValue;

		if( pauseValue )
			Time.timeScale = 0.0f;
		else
			Time.timeScale = 1.0f;

	}
}
