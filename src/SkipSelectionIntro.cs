/*
 * Redirects the sibling SceneChangerButton to m_sceneOnLoad when a checkpoint has been reached in
 * the chosen mode; otherwise its configured scene stays.
 */
using UnityEngine;

public class SkipSelectionIntro : MonoBehaviour 
{
	public bool		digiverse;
	public string   m_sceneOnLoad;
	
	private SceneChangerButton 	m_sceneChanger;
	private SceneController		m_sceneController;
	
	void			Awake()
	{
		m_sceneChanger = GetComponent<SceneChangerButton>();
		if( m_sceneChanger == null )
		{
			Debug.LogError( "SceneChangerButton not found in " + gameObject.name );
			return;
		}

		m_sceneController = GameObject.FindGameObjectWithTag( "SceneController" ).GetComponent<SceneController>();
		if( m_sceneController == null )
		{
			Debug.LogError( "SceneController not found in " + GameObject.FindGameObjectWithTag( "SceneController" ).name );
			return;
		}
	}

	/// <summary>
	/// Both components get the same click, and the changer reads m_newScene only when its delay
	/// ends, so the redirect applies whichever runs first.
	/// </summary>
	void			OnClick()
	{
		if( digiverse )
		{
			if( m_sceneController.m_lastCheckpointReachedDigi > 0 )
				m_sceneChanger.m_newScene = m_sceneOnLoad;
		}
		else
		{
			if( m_sceneController.m_lastCheckpointReached > 0 )
				m_sceneChanger.m_newScene = m_sceneOnLoad;
		}
	}
}
