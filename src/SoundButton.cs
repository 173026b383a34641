/*
 * Shows and toggles the sound setting, with the button background, the speaker texture in a child
 * and the translated label all following SceneController.m_sound. Awake draws the current state,
 * and each click calls SceneController.Mute and switches the visuals to the opposite state.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour 
{
	public Texture2D			m_onButtonTexture;
	public Texture2D			m_offButtonTexture;
	public Texture2D			m_onSpeakerTexture;
	public Texture2D			m_offSpeakerTexture;
    public string               m_soundOn;
    public string               m_soundOff;

	private SceneController		m_sceneController;
	private VButton				m_button;
	private VTexture 			m_speaker;

	void				Awake()
	{
		m_button = GetComponent<VButton>();

		if( m_button == null )
		{
			Debug.LogError( "VButton not found" );
			return;
		}
		
		// The first VTexture on this object or its children is used as the speaker icon.
		m_speaker = GetComponentInChildren<VTexture>();

		if( m_speaker == null )
		{
			Debug.LogError( "VTexture not found in children" );
			return;
		}

		m_sceneController = GameObject.FindGameObjectWithTag( "SceneController" ).GetComponent<SceneController>();

		if( m_sceneController == null )
		{
			Debug.LogError( "VButton not found" );
			return;
		}

		// Only the normal background is replaced; hover and active keep their own textures.
		if( m_sceneController.m_sound )
		{

			m_button.style.normal.background = m_onButtonTexture;
			m_speaker.texture = m_onSpeakerTexture;
			m_button.text = Locale.Instance.Translate( m_soundOn );
		}
		else
		{
			m_button.style.normal.background = m_offButtonTexture;
			m_speaker.texture = m_offSpeakerTexture;
			m_button.text = Locale.Instance.Translate( m_soundOff );
		}
	}
	
	void			OnClick()
	{
		// While sound is on a click mutes and shows the off set; otherwise it unmutes and shows
		// the on set.
		if( m_sceneController.m_sound )
		{
			m_sceneController.Mute( true );
			m_button.style.normal.background = m_offButtonTexture;
			m_speaker.texture = m_offSpeakerTexture;
			m_button.text = Locale.Instance.Translate( m_soundOff );
		}
		else
		{
			m_sceneController.Mute( false );
			m_button.style.normal.background = m_onButtonTexture;
			m_speaker.texture = m_onSpeakerTexture;
			m_button.text = Locale.Instance.Translate( m_soundOn );
		}
	}
	
}
