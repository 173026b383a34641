/*
 * Blinks the attached widget while the level assembler reports that it is generating a level, and
 * hides the widget otherwise.
 */
using UnityEngine;

public class BlinkLoading : MonoBehaviour {
	
	public float m_blinkSpeed;
	
	private LevelAssembler m_levelAssambler;
	private VWidget m_widget;
	private bool m_initialized = false;
	
	void Awake () {
		
		m_levelAssambler = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelAssembler>();
		if(m_levelAssambler == null) {
			Debug.LogError("LevelAssembler not found in " 
				+ GameObject.FindGameObjectWithTag("LevelController").gameObject.name);
			return;
		}
		
		m_widget = GetComponent<VWidget>();
		
		if(m_widget == null) {
			Debug.LogError("VWidget not found");
			return;
		}
		
		m_initialized = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!m_initialized) {
			return;
		}
		
		if(!m_levelAssambler.IsGeneratingLevel()) {
			m_widget.active = false;
		} else {
			// sin(PI * t * speed) is positive for half of each cycle, so with m_blinkSpeed 2 the
			// widget is on for 0.5 s, then off for 0.5 s.
			m_widget.active = (Mathf.Sin(Mathf.PI * Time.time * m_blinkSpeed) > 0);
		}
	}
}
