using UnityEngine;

public class QuitApp : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{
	
	}
	
	void	OnClick()
	{
		print( "Application.Quit()" );
		// Application.Quit is ignored in the editor and web player; the print marks the attempt.
		Application.Quit();
	}
}
