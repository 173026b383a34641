/*
 * Loads m_newScene after a delay once clicked, or once any key or button is held when
 * m_clickAnywhere is set.
 */
using UnityEngine;

public class SceneChangerButton : MonoBehaviour 
{
	public float				m_dealy;
	public string 				m_newScene;
	public bool					m_clickAnywhere;
 	
	private bool				m_clicked;
	private SceneController		m_sceneController;

	void			Awake()
	{
		m_sceneController = GameObject.FindGameObjectWithTag( "SceneController" ).GetComponent<SceneController>();
		m_clicked = false;
	}
	
	void			Update()
	{
		if( m_clickAnywhere && Input.anyKey )
		{
			m_clicked = true;
		}

		if( m_clicked )
		{
			// The delay is used up in place: with 0.5 the scene loads on the first frame after
			// half a second, and the component then disables itself.
			m_dealy -= Time.deltaTime;
			
			if( m_dealy < 0.0f )
			{
				m_sceneController.LoadScene( m_newScene );
				enabled = false;
			}
		}
	}

	void 		OnClick()
	{
		m_clicked = true;
	}
}
