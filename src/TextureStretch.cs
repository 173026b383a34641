/*
 * Rescales a widget whenever the main camera's pixel rectangle changes, relative to the widget
 * size captured in Awake.
 */
using UnityEngine;

public class TextureStretch : MonoBehaviour 
{
	public enum		StrechMode
	{
		RelativeWidth,
		RelativeHeight,
		Stretch
	}

	public StrechMode	m_mode;
	public float		m_width;
	public float		m_height;

	private Vector2		m_originalSize;
	private VWidget		m_widget;
	private Rect		m_lastSize;

	void Awake()
	{
		m_widget = GetComponent<VWidget>();

		m_lastSize = new Rect();
		m_originalSize = new Vector2();

		m_originalSize.x = m_widget.screenLocation.width;
		m_originalSize.y = m_widget.screenLocation.height;
	}

	void Update()
	{
		// m_lastSize starts as an empty rectangle, so the first frame with a non-empty camera rect
		// applies the scale.
		if( !m_lastSize.Equals( Camera.main.pixelRect ) )
		{
			m_lastSize.width = Camera.main.pixelRect.width;
			m_lastSize.height = Camera.main.pixelRect.height;
			m_lastSize.x = Camera.main.pixelRect.x;
			m_lastSize.y = Camera.main.pixelRect.y;
			
			FixSize();
		}
	}

	void FixSize()
	{
		if( m_mode == StrechMode.RelativeHeight )
		{
			// The scale is target height over original height: a 720-pixel screen with m_height
			// 0.5 and an original height of 180 gives 2.
			m_widget.SetScale(  Camera.main.pixelRect.height * m_height / m_originalSize.y );
		}
		if( m_mode == StrechMode.RelativeWidth )
		{
			m_widget.SetScale(  Camera.main.pixelRect.width  * m_width  / m_originalSize.x );
		}
    }
}
