/*
 * Loads m_newScene once, m_time seconds after Awake, then disables itself so the load is not
 * repeated.
 */
using UnityEngine;

public class SceneChangerTimer : MonoBehaviour 
{
	public float				m_time;
	public string 				m_newScene;
 	
	private SceneController		m_sceneController;
	private float				m_initialTime;

	void			Awake()
	{
		m_sceneController = GameObject.FindGameObjectWithTag( "SceneController" ).GetComponent<SceneController>();
		m_initialTime = Time.time;
	}
	
	void			Update()
	{
		if( Time.time > m_initialTime + m_time )
		{
			m_sceneController.LoadScene( m_newScene );
			enabled = false;
		}
	}
}
