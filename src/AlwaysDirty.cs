/*
 * Marks the sibling VWidget dirty every frame, and disables itself when there is none.
 */
using UnityEngine;

public class AlwaysDirty : MonoBehaviour {
	
	private VWidget mVWidget;
	
	void Update () {
		if(mVWidget == null) {
			mVWidget = GetComponent<VWidget>();
		}
		
		if(mVWidget != null) {
			mVWidget.SetDirty();
		} else {
			this.enabled = false;
		}
	}
	
}
