/*
 * Drives the in-game HUD: the power-up bar effects, a blinking cycle of power-up icons, the jump
 * arrow, a pointing finger and the acquire screen. ActivatePowerUp stores a callback and starts
 * both bar effects. While the callback is pending, Update steps through the icons. When the circle
 * bar effect ends, ActivationEnded calls the callback to get the chosen power-up, broadcasts it to
 * the children and shows its translated name. InterruptPowerUp clears the callback, so the roll
 * ends on no power-up.
 */
using UnityEngine;

public class Hud : MonoBehaviour {
	
	/// <summary>
	/// Returns the power-up chosen when the activation effect finishes.
	/// </summary>
	public delegate PlayerController.PowerUp puCallback();
	public delegate void vCallback();
	
	public GameObject m_blurBar;
	public GameObject m_circleBar;
	
	public VWidget m_jumpArrow;
	public VWidget m_finger;
	
	public float m_blinkTime;
	
	public PowerUpAquireScreen m_aquireScreen;
	
	public VLabel m_powerUpLabel;
	
	public string m_cloakName;
	public string m_goldenName;
	public string m_magnetismName;
	public string m_megaJumpName;
	public string m_shieldName;
	public string m_spinjitsuName;
	
	//boom texture "boom"
	public VTexture m_boomTexture;
	public float m_boomTime;
	
	public VWidget m_lifeCounterWnd;
	public VLabel m_lifeCounter;
	
	//Private stuff
	private VGFX m_blurBarFX;
	private VGFX m_scaleBarFX;
	private VGFX m_circleBarFX;
	
	/// <summary>
	/// While this is non-null, Update keeps cycling the icons.
	/// </summary>
	private puCallback m_callback;
	
	private VWidget[] m_icons;
	
	private int m_activeIcon = 0;
	private float m_lastBlink;
	private bool m_initialized = false;
	
	private PlayerController m_playerController;
	
	// Use this for initialization
	void Awake () {
		
		m_blurBarFX = m_blurBar.GetComponent<VGFX>();
		
		if(m_blurBarFX == null) {
			Debug.LogError("VGFX not found on " + m_blurBar.gameObject.name);
			return;
		}
		
		m_circleBarFX = m_circleBar.GetComponent<VGFX>();
		
		if(m_circleBarFX == null) {
			Debug.LogError("VGFX not found on " + m_circleBar.gameObject.name);
			return;
		}
		
		m_playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		
		if(m_playerController == null) {
			Debug.LogError("PlayerController not found in Player");
			return;
		}
		
		// The icons must sit under this exact child path.
		Transform iconParent = transform.Find("HUD_GUI/Root/PowerIcons/Icons");
		
		m_icons = new VWidget[iconParent.childCount];
		
		for(int i=0;i<iconParent.childCount;i++) {
			m_icons[i] = iconParent.GetChild(i).GetComponent<VWidget>();
		}
		
		// Sorting by PowerShow enum value puts the icons in power-up order; values 3, 1, 2 become
		// 1, 2, 3.
		System.Array.Sort(m_icons, 
			delegate(VWidget x, VWidget y) {
				return (int)x.GetComponent<PowerShow>().m_powerUp - (int)y.GetComponent<PowerShow>().m_powerUp;
		});
		
	    m_initialized = true;
	}
	
	void Update () {
		// The icons blink only while a callback is pending, one step every m_blinkTime seconds.
		if(m_callback != null && m_lastBlink + m_blinkTime < Time.time) {
			m_icons[m_activeIcon].active = false;
			// The index wraps at the player's power-up count, not the icon count: with 3 power-ups
			// it runs 0, 1, 2, 0.
			m_activeIcon = (m_activeIcon+1)%m_playerController.GetPowerUpsAmount();
			m_icons[m_activeIcon].active = true;
			m_lastBlink = Time.time;
		}
	}
	
	public void ActivatePowerUp(puCallback callback) {
		
		if(!m_initialized) {
			return;
		}
		
		m_callback = callback;
		
		m_blurBarFX.Activate();
		m_circleBarFX.Activate(new vCallback(ActivationEnded));
	}
	
	private void ActivationEnded() {
		
		// An interrupted activation still broadcasts None, which hides the icons.
		if(m_callback == null) {
			BroadcastMessage("ShowPowerUp", PlayerController.PowerUp.None);
			return;
		}
		
		PlayerController.PowerUp pu = m_callback();
		// Clearing the callback here also stops the icon cycle in Update.
		m_callback = null;
		
		BroadcastMessage("ShowPowerUp", pu);
		
		m_powerUpLabel.text = Locale.Instance.Translate(GetPowerUpName(pu));
	}
			
	public void HidePowerUps() {
		BroadcastMessage("ShowPowerUp", PlayerController.PowerUp.None);
	}
	
	public void RefreshJumpArrow(Vector2 position, float angle, float power, bool visible) {
		m_jumpArrow.active = visible;
		m_jumpArrow.rotation = angle;
		m_jumpArrow.screenLocation.x = position.x;
		// The y value is flipped against Screen.height, so on a 768-pixel-high screen an input y
		// of 100 becomes 668.
		m_jumpArrow.screenLocation.y = Screen.height - position.y;
		// A power of 50 gives full opacity and 25 gives half.
		m_jumpArrow.alpha = power / 50F;
		m_jumpArrow.SetDirty();
	}
	
	public void ShowFinger(Vector2 position) {
		
		//Activamos el widget
		m_finger.visible = true;
		
		// The position is in viewport units (0 to 1) and is converted to pixels first.
		Vector2 v = Camera.main.ViewportToScreenPoint(position);
		m_finger.screenLocation.x = v.x;
		m_finger.screenLocation.y = Screen.height - v.y;
		m_finger.SetDirty();
		
	}
	
	public void HideFinger() {
		m_finger.visible = false;
	}
	
	public void ShowAquireScreen(PlayerController.PowerUp powerup) {
		m_aquireScreen.Show(powerup, m_playerController.m_lastReachedCheckpoint);
	}
	
	public void HideAquireScreen() {
		m_aquireScreen.Hide();
	}
	
	public string GetPowerUpName(PlayerController.PowerUp powerup) {
		switch(powerup) {
			case PlayerController.PowerUp.None:
				return string.Empty;
			case PlayerController.PowerUp.Cloak:
				return m_cloakName;
			case PlayerController.PowerUp.GoldenNinja:
				return m_goldenName;
			case PlayerController.PowerUp.Magnetism:
				return m_magnetismName;
			case PlayerController.PowerUp.MegaJump:
				return m_megaJumpName;
			case PlayerController.PowerUp.Shield:
				return m_shieldName;
			case PlayerController.PowerUp.Spinjitzu:
				return m_spinjitsuName;
		}
		// Reached only for a power-up value that is not listed above.
		return "invalid";
	}
	
	public void BarFlare() {
		m_blurBarFX.Activate();

	}
	
	public void InterruptPowerUp() {
		m_callback = null;
	}
	
}
