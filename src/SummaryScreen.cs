/*
 * Fills a run summary from the SummaryCollector on the SceneController object, along with the
 * selected character's translated name and face. Any key press then leaves the screen.
 */
using UnityEngine;

public class SummaryScreen : MonoBehaviour 
{
	public VLabel		m_bricks;
	public VLabel		m_combos;
	public VLabel		m_destruction;
	public VLabel		m_distance;
	public VLabel		m_points;
	public VLabel		m_name;

	public VTexture		m_face;

	public string[]		m_names;
	public Texture2D[]	m_faces;

	private SceneController    m_sceneController;
	private SummaryCollector   m_summaryCollector;

	void Awake()
	{
		m_sceneController = GameObject.FindGameObjectWithTag( "SceneController" ).GetComponent<SceneController>();
		if( m_sceneController == null )
		{
			Debug.LogError( "SceneController not found in " + GameObject.FindGameObjectWithTag( "SceneController" ).name );
			return;
		}

		m_summaryCollector = m_sceneController.GetComponent<SummaryCollector>();
		if( m_summaryCollector == null )
		{
			Debug.LogError( "SummaryCollector not found in " + GameObject.FindGameObjectWithTag( "SceneController" ).name );
			return;
		}

		// m_names and m_faces are indexed by m_selectedCharacter, so both arrays need an entry for
		// every character index.
		m_name.text = Locale.Instance.Translate( m_names[ m_sceneController.m_selectedCharacter ] );
		m_face.texture = m_faces[m_sceneController.m_selectedCharacter];
		
		m_bricks.text = m_summaryCollector.m_bricksCollected.ToString();
		// The combos label shows the checkpoint count.
		m_combos.text = m_summaryCollector.m_checkpoints.ToString();
		m_destruction.text = m_summaryCollector.m_destructionPoints.ToString();
		m_distance.text = m_summaryCollector.m_distanceTravelled.ToString();
		m_points.text = m_summaryCollector.m_totalPoints.ToString();
	}

	void			Update()
	{
		if( Input.anyKeyDown )
		{
			// With m_toOutro set, the next scene is OutroDigiverse in digiverse mode and Outro
			// otherwise; without it the scene is MainMenu.
			string outro = ( m_sceneController.m_digiverse) ? ("OutroDigiverse"):("Outro");

			m_sceneController.LoadScene ((m_sceneController.m_toOutro) ? outro : "MainMenu");
		}
	}
}
