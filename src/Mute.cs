/*
 * Swaps a VButton's three background textures between its own set and a muted set, following
 * SceneController.m_sound. Awake captures the button's original textures before any swap, so
 * RefreshTextures can restore them later. Each click flips m_sound directly and then refreshes.
 */
using UnityEngine;

public class Mute : MonoBehaviour 
{
    public Texture2D     m_normalMute;
    public Texture2D     m_hoverMute;
    public Texture2D     m_activeMute;
	
    private Texture2D    m_normal;
    private Texture2D    m_hover;
    private Texture2D    m_active;

    private SceneController  m_sceneController;
	
	private  void            Awake() 
    {
        m_sceneController = GameObject.FindGameObjectWithTag( "SceneController" ).GetComponent<SceneController>();

        VButton button = GetComponent<VButton>();
        m_normal = button.style.normal.background;
        m_hover  = button.style.hover.background;
        m_active = button.style.active.background;

        // Refreshing here makes the first drawn state match m_sound, so a scene opened while muted
        // already shows the muted textures.
        RefreshTextures();
    }  
    
    void OnClick()
    {
        m_sceneController.m_sound = !m_sceneController.m_sound;
        RefreshTextures();
    }

    private void RefreshTextures()
    {
        bool mute = !m_sceneController.m_sound;

        VButton button = GetComponent<VButton>();
        button.style.normal.background = mute? m_normalMute : m_normal;
        button.style.hover.background  = mute? m_hoverMute  : m_hover;
        button.style.active.background = mute? m_activeMute : m_active;
        button.SetDirty();
    }
}
