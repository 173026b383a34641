/*
 * Fills and shows a power-up acquired panel with a checkpoint label, the translated power-up name
 * and its icon. Awake looks up the HUD, LevelAssembler and SceneController by tag and marks the
 * component ready only when every check passes. Show does nothing before that. Hide turns off the
 * panel and its checkpoint label together.
 */
using UnityEngine;

public class PowerUpAquireScreen : MonoBehaviour 
{
	public Texture2D		        m_megaJumpIcon;
	public Texture2D		        m_magnetismIcon;
	public Texture2D		        m_shieldIcon;
	public Texture2D		        m_cloakIcon;
    public Texture2D                m_spinjitsuIcon;
    public Texture2D                m_goldenIcon;
    public VLabel                   m_aquiredLabel;
	public VLabel			        m_name;
	public VLabel			        m_checkpointLabel;
	public VTexture			        m_texture;
	public VTexture			        m_powerupBg;
	private VWidget			        m_widget;
	private Hud				        m_hud;
	private LevelAssembler	        m_levelAssembler;
	private SceneController	        m_sceneController;

    /// <summary>
    /// Set only when every reference in Awake was found; Show returns early while it is false.
    /// </summary>
    private bool                    m_initialized;

	// Use this for initialization
	void Awake() 
	{
		if( m_name == null )
		{
			Debug.LogError( "Powerup label not set" );
			return;
		}

		if( m_texture == null )
		{
			Debug.LogError( "Powerup Texture not set" );
			return;
		}

		m_widget = GetComponent<VWidget>();
		if( m_widget == null )
		{
			Debug.LogError( "VWidget not found on " + gameObject.name );
			return;
		}

		m_hud = GameObject.FindGameObjectWithTag( "HUD" ).GetComponent<Hud>();
		if( m_hud == null )
		{
			Debug.LogError( "HUD not found on " + GameObject.FindGameObjectWithTag( "HUD" ).name );
			return;
		}

		m_levelAssembler = GameObject.FindGameObjectWithTag( "LevelController" ).GetComponent<LevelAssembler>();
		if( m_levelAssembler == null )
		{
			Debug.LogError( "LevelAssembler not found on " + GameObject.FindGameObjectWithTag( "LevelController" ).name );
			return;
		}

		m_sceneController = GameObject.FindGameObjectWithTag( "SceneController" ).GetComponent<SceneController>();
		if( m_sceneController == null )
		{
			Debug.LogError( "SceneController not found on " + GameObject.FindGameObjectWithTag( "SceneController" ).name );
			return;
		}

        m_initialized = true;
	}

	public void		Show( PlayerController.PowerUp powerup, int checkpoint )
	{
        if( !m_initialized ) return;

        // Three label forms: in history mode up to the boss fight the count is shown against the
        // total, so checkpoint 3 of 5 gives "Checkpoint 3/5"; past that only the translated word
        // is shown; outside history mode the bare number follows, as in "Checkpoint 7".
        if( m_sceneController.m_historyMode && checkpoint <= m_levelAssembler.m_checkpointsToBossfight )
        {
            m_checkpointLabel.text = Locale.Instance.Translate( "Checkpoint " ) + checkpoint + "/" + m_levelAssembler.m_checkpointsToBossfight;
        }
        else if( m_sceneController.m_historyMode ) // bossfight
        {
            m_checkpointLabel.text = Locale.Instance.Translate( "Checkpoint " );
        }
        else
        {
            m_checkpointLabel.text = Locale.Instance.Translate( "Checkpoint " ) + checkpoint;
        }

        // The name comes from the HUD's lookup and is then passed through the locale.
        m_name.text = Locale.Instance.Translate( m_hud.GetPowerUpName( powerup ) );

        // The acquired label and background are switched on first, so only the None case needs to
        // turn them off.
        m_aquiredLabel.active = true;
        m_powerupBg.active = true;

		// A power-up with no case here leaves the previous icon in the texture.
		switch( powerup )
		{
			case PlayerController.PowerUp.None:
                m_aquiredLabel.active = false;
                m_powerupBg.active = false;
				m_texture.texture = null;
				break;

			case PlayerController.PowerUp.Magnetism:
				m_texture.texture = m_magnetismIcon;
				break;

			case PlayerController.PowerUp.MegaJump:
				m_texture.texture = m_megaJumpIcon;
				break;

			case PlayerController.PowerUp.Shield:
				m_texture.texture = m_shieldIcon;
				break;

			case PlayerController.PowerUp.Cloak:
				m_texture.texture = m_cloakIcon;
				break;

            case PlayerController.PowerUp.Spinjitzu:
                m_texture.texture = m_spinjitsuIcon;
                break;

            case PlayerController.PowerUp.GoldenNinja:
                m_texture.texture = m_goldenIcon;
                break;
		}

		m_widget.active = true;
		// The checkpoint label follows the panel's active state here and in Hide.
		m_checkpointLabel.active = m_widget.active;
	}

	public void			Hide()
	{
		m_widget.active = false;
        m_checkpointLabel.active = m_widget.active;
	}
}
