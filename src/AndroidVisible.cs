/*
 * The widget is active exactly when m_visibleOnAndroid matches running on Android.
 */
using UnityEngine;

public class AndroidVisible : MonoBehaviour {
	
	public bool m_visibleOnAndroid = false;
	
	void Awake () {
		GetComponent<VWidget>().active = 
			m_visibleOnAndroid == (Application.platform == RuntimePlatform.Android);
	}
}
