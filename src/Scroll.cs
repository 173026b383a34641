/*
 * Drags a widget vertically with the left mouse button, keeping the scroll offset between 0 and
 * m_maxScroll.
 */
using UnityEngine;

public class Scroll : MonoBehaviour 
{
    public VWidget      m_widgetToMove;

    public float        m_maxScroll;
    public float        m_speed;

    private float       m_baseY;
    private float       m_currentScroll;

    private float       m_lastY;
    private bool        m_lastPressed;

    void Awake()
    {
        m_currentScroll = 0.0f;
        m_lastPressed = false;
        m_baseY = m_widgetToMove.screenLocation.y;
    }

    void Update()
	{
		if( Input.GetMouseButton(0) )
        {
            // The first pressed frame only records the pointer height, so a new drag starts
            // without a jump; releasing the button resets this.
            if( m_lastPressed )
            {
                float diff = Input.mousePosition.y - m_lastY;
                m_lastY = Input.mousePosition.y;

                // Moving the pointer up 10 pixels with m_speed 2 adds 20, and the widget's y
                // becomes its starting y minus 20.
                m_currentScroll += diff * m_speed;

                if( m_currentScroll > m_maxScroll ) m_currentScroll = m_maxScroll;
                if( m_currentScroll < 0.0f ) m_currentScroll = 0.0f;

                m_widgetToMove.screenLocation.y = -m_currentScroll + m_baseY;
                m_widgetToMove.SetDirty();
            }
            else
            {
                m_lastPressed = true;
                m_lastY = Input.mousePosition.y;
            }
        }
        else
        {
            m_lastPressed = false;
        }
	}
}
