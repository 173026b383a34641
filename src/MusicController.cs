/*
 * Mutes or unmutes the AudioSource on the same object.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	
	public void Mute(bool mute) {
		GetComponent<AudioSource>().mute = mute;
	}
}
