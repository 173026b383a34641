/*
 * A component that holds only a public array of Texture2D pictures and has no behaviour of its
 * own.
 */
using UnityEngine;

public class DialogController : MonoBehaviour {
	
	public Texture2D[] m_characterPictures;
}
