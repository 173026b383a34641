/*
 * Keeps the widget active only when m_visibleOnWeb matches whether the game runs as a web player.
 */
using UnityEngine;

public class WebVisible : MonoBehaviour 
{
    public bool m_visibleOnWeb;

    void Awake()
    {
        GetComponent<VWidget>().active = ( m_visibleOnWeb == Application.isWebPlayer );
    }
}
