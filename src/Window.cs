/*
 * Lets one window at a time have usable buttons. Awake gathers every Window on objects tagged
 * VisualGUI and every VButton in its own hierarchy. Activate greys the buttons of all other
 * gathered windows and ungreys its own, while Deactivate only greys, leaving visibility to the
 * widget.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window : MonoBehaviour 
{	
	public bool 				m_beginActive;
	public bool					m_alwaysDirty;

	private List<Window> 		m_windows;
	private List<VButton> 		m_buttons;

	private VWidget				m_widget;

	// Use this for initialization
	void Awake() 
	{
		m_windows = new List<Window>();
		GameObject[] wind = GameObject.FindGameObjectsWithTag( "VisualGUI" );

		foreach( GameObject window in wind )
		{
			Window win = window.GetComponent<Window>();
			if( win != null )
			{
				m_windows.Add( win );
			}
		}

		m_buttons = new List<VButton>();
		AddChildButtons( transform );

		m_widget = GetComponent<VWidget>();

		if( !m_beginActive )
		{
			Deactivate();
		}
	}

	/// <summary>
	/// Walks the hierarchy depth-first, and the root's own button is included.
	/// </summary>
	void		AddChildButtons( Transform root )
	{
		VButton button = root.GetComponent<VButton>();
		if( button != null )
		{
			m_buttons.Add( button );
		}

		if( root.childCount == 0 )
			return;

		for( int i = 0; i < root.childCount; ++i )
		{
			AddChildButtons( root.GetChild( i ) );
		}
	}

	public void			Deactivate()
	{
		foreach( VButton b in m_buttons )
		{
			b.greyed = true;
		}
	}

	public void			Activate()
	{
		foreach( Window win in m_windows )
		{
			if( win != this )
				win.Deactivate();
		}
		
		foreach( VButton b in m_buttons )
		{
			b.greyed = false;
		}
	}

	void				Update()
	{
		// With m_alwaysDirty set, the widget is redrawn every frame while it is active.
		if( m_alwaysDirty && m_widget.active )
		{
			m_widget.SetDirty();
		}
	}
}
