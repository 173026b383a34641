/*
 * On start, increments a stored counter once and saves it; the box shows the value read before the
 * increment.
 */
using UnityEngine;

public class TestPlayerPrefs : MonoBehaviour 
{
	private int mValue = 0;
	private string mValueName = "TestPlayerPrefsValue";
	void Start()
	{
		mValue = PlayerPrefs.GetInt(mValueName);
		PlayerPrefs.SetInt(mValueName, mValue+1);
		print(PlayerPrefs.GetInt(mValueName));
		PlayerPrefs.Save();
	}
	void OnGUI()
	{
		Rect position = new Rect(0,0,150,50);
		GUI.Box (position, "Value: " + mValue);
	}
}
