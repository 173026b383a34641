/*
 * Outside the web player, shows a loading bar on first launch. The first Update activates the
 * window and registers EndLoading with InternetAccess. The bar then follows FakeLoadingCurve for
 * 2.5 seconds and ends on timeout or when the listener fires, whichever comes first. The static
 * Animated flag keeps it from running again, even after a scene reload. After a short delay, any
 * still-active NoRootActive windows, or otherwise the root window, are activated.
 */
using UnityEngine;

public class InitialLoadingWindow : MonoBehaviour {
	
	private static bool Animated = false;
	
	private VFillingBar mBar;
	
	public AnimationCurve FakeLoadingCurve;
	
	private float mDuration = 2.5f;
	private float mTimer = 0.0f;
	private bool updateBar = true;
	
	public Window RootWindow;
	public Window[] NoRootActive;
	
	// Use this for initialization
	void Start () 
	{
		if (Application.isWebPlayer) 
		{
			enabled = false;
			return;
		}
		
		if (Animated) 
		{
			enabled = false;
			return;
		}
		
		mBar = GetComponentInChildren<VFillingBar>();
	}
	
	private bool firstUpdate = false;
	
	// Update is called once per frame
	void Update () 
	{
		if (Animated) 
		{
			return;
		}
		
		if (!firstUpdate) 
		{
			firstUpdate = true;
			StartLoading();
		}
		
		if (updateBar) 
		{
			mTimer += Time.deltaTime;
			
			// The curve is sampled from 0 to 1: at 1.25 s of 2.5 s it is read at 0.5.
			mBar.currentValue = FakeLoadingCurve.Evaluate(mTimer/mDuration);
			
			if (mTimer >= mDuration)
			{
				EndLoading(InternetAccess.Instance.GetInternetAccess());
			}
		}
	}
	
	private void StartLoading() {
		VWidget widget = GetComponent<VWidget>();
		
		widget.active = true;
		widget.visible = true;
		
		Window window = GetComponent<Window>();
		
		window.Activate();
		
		InternetAccess.Instance.RegisterListener(EndLoading);
	}
	
	private void EndLoading(bool b) {
		if (Animated) 
		{
			return;
		}
		
		// Setting the flag first makes a second call, from either the timeout or the listener,
		// return early.
		Animated = true;
		
		updateBar = false;
		mBar.currentValue = 1;
		
		Invoke ("I_Disable", 0.25f);
	}
	
	private void I_Disable() {
		VWidget widget = GetComponent<VWidget>();
		
		widget.active = false;
		widget.visible = false;
		
		Window window = GetComponent<Window>();
		
		window.Deactivate();
		
		bool deactivateRoot = true;
		
		// Every active window in this list is reactivated; the root window opens only if none of
		// them was active.
		foreach(Window w in NoRootActive) {
			if(w.GetComponent<VWidget>().active) {
				deactivateRoot = false;
				w.Activate();
			}
		}
		
		if(deactivateRoot) {
			RootWindow.Activate();
		}
		
		enabled = false;
	}
}
