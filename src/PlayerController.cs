using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	public enum PowerUp {
		None,
		Magnetism,
		MegaJump,
		Shield,
		Cloak,
		Spinjitzu,
		GoldenNinja,
		PowerUpCount
	}
	
	public enum GameMode {
		Overworld,
		Digital
	}
	
	//One cheat per power up, in the same order
	public enum Cheat {
		Magnetism,
		MegaJump,
		Shield,
		Cloak,
		Spinjitzu,
		GoldenNinja
	}
	
	public string[] m_cheatNames;
	
	[System.NonSerialized]
	public int m_lastReachedCheckpoint;
	
	//Power ups unlocked so far, at least one and at most every kind
	public int GetPowerUpsAmount() {
		int amount = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SummaryCollector>().m_powerups;
		return System.Math.Clamp(amount, 1, (int)PowerUp.PowerUpCount - 1);
	}
	
	public void DoCheat(Cheat cheat) {
		PowerUp powerUp = (PowerUp)((int)cheat + 1);
		
		GameObject.FindGameObjectWithTag("HUD").GetComponent<Hud>().ActivatePowerUp(delegate() {
			SceneController.Instance.m_activePowerUp = powerUp;
			return powerUp;
		});
	}
	
	void Mute(bool mute) {
		foreach(AudioSource source in GetComponentsInChildren<AudioSource>(true)) {
			source.mute = mute;
		}
	}
}
