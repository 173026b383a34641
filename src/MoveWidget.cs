/*
 * Slides the widget from the position it had in Awake to m_finalPosition over m_time seconds.
 */
using UnityEngine;

public class MoveWidget : MonoBehaviour {
    
	public Vector2 m_finalPosition;
	public float m_time;
	
	private VWidget m_widget;
	private float m_initialTime = 0;
	private Vector2 m_initialPosition;
	
	void Awake () {
		m_widget = GetComponent<VWidget>();
		
		m_initialPosition = new Vector2(m_widget.screenLocation.x, m_widget.screenLocation.y);
		m_initialTime = Time.time;
	}

	void Update () {
		// Lerp clamps t to 1, so the widget stops at the end; halfway through m_time it sits
		// midway.
		Vector2 coords = Vector2.Lerp(m_initialPosition, m_finalPosition, (Time.time - m_initialTime)/m_time);
		
		m_widget.screenLocation.x = coords.x;
		m_widget.screenLocation.y = coords.y;
		m_widget.SetDirty();
	}
}
