/*
 * Forwards a click to the SelectionController as previous, next or select, according to m_button.
 */
using UnityEngine;

public class SelectionButton : MonoBehaviour 
{
	public enum Button
	{
		Left,
		Right,
		Select
	}

	public Button					m_button;
	private SelectionController  	m_selectionController;

	void			Awake()
	{
		// Found by object name, not by tag like the other controllers.
		m_selectionController = GameObject.Find( "SelectionController" ).GetComponent<SelectionController>();
	}

	void			OnClick()
	{
		switch( m_button )
		{
			case Button.Left:
				m_selectionController.Previous();
				break;
			case Button.Right:
				m_selectionController.Next();
				break;
			case Button.Select:
				m_selectionController.Select();
				break;
		}
	}
}
