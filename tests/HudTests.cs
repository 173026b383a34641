/*
 * Tests the in-game HUD. The constructor, run before each test, boots a scene, sets three
 * power-ups in the summary, adds a player with two cheat names and builds a HUD with blur and
 * circle effects, a label, an arrow, a finger, power-up icons and a blinking background before
 * activating it. Each test drives the HUD through its methods or button clicks, waits some frames
 * and checks widget state: the power-up roulette, arrow and finger placement, the acquire screen
 * and cheat entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : World
{
    readonly SceneController m_scene;
    readonly PlayerController m_player;
    readonly Hud m_hud;

    public HudTests()
    {
        m_scene = Boot();
        m_scene.GetComponent<SummaryCollector>().m_powerups = 3;
        m_player = Add<PlayerController>("Player", null, "Player");
        m_player.m_cheatNames = new[] { "Magnet code", "Jump code" };
        m_hud = Inactive<Hud>("HUD", null, "HUD");
        // Both effects span 100 by 50 and run for half a second; the roulette test watches the
        // blur's alpha and the circle's width.
        m_hud.m_blurBar = Effect("Blur", VGFX.FX.Blur);
        m_hud.m_circleBar = Effect("Circle", VGFX.FX.Circle);
        m_hud.m_blinkTime = 0.05f;
        m_hud.m_powerUpLabel = Add<VLabel>("Label", m_hud.transform);
        m_hud.m_shieldName = "Shield";
        m_hud.m_megaJumpName = "Mega jump";
        m_hud.m_jumpArrow = Add<VWidget>("Arrow", m_hud.transform);
        m_hud.m_finger = Add<VWidget>("Finger", m_hud.transform);
        // Builds the chain HUD_GUI/Root/PowerIcons/Icons that holds the roulette icons.
        Transform icons = Make("HUD_GUI", m_hud.transform).transform;
        foreach (string part in new[] { "Root", "PowerIcons", "Icons" }) icons = Make(part, icons).transform;
        // For p from 6 down to 1, one icon per enum value goes under Icons; p 0 makes an icon for
        // value 7 directly under the HUD, outside the set the roulette test scans.
        for (int p = 6; p >= 0; p -= 1) Icon((PlayerController.PowerUp)(p == 0 ? 7 : p), p == 0 ? m_hud.transform : icons);
        // The background blinks for a set time; the roulette test expects it hidden 60 frames
        // after the result.
        PowerBgShow background = Make("Background", m_hud.transform).AddComponent<VWidget>().gameObject.AddComponent<PowerBgShow>();
        background.m_blinkTime = 1;
        background.m_blinkFreq = 0.5f;
        Activate(m_hud);
    }

    GameObject Effect(string name, VGFX.FX fx)
    {
        GameObject effect = Make(name, m_hud.transform);
        effect.AddComponent<VWidget>().screenLocation = new Rect(0, 0, 100, 50);
        effect.AddComponent<VGFX>().m_fx = fx;
        effect.GetComponent<VGFX>().m_duration = 0.5f;
        return effect;
    }

    static void Icon(PlayerController.PowerUp powerUp, Transform parent)
    {
        GameObject icon = Make(powerUp.ToString(), parent);
        icon.AddComponent<VWidget>();
        icon.AddComponent<PowerShow>().m_powerUp = powerUp;
    }

    /// <summary>
    /// Visibility here is the widget's active flag, looked up by object name.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name).GetComponent<VWidget>().active; }

    [Fact]
    public void RouletteCyclesTheUnlockedPowerUpsThenShowsTheChosenOne()
    {
        var seen = new HashSet<string>();
        // The delegate supplies the power-up the roulette stops on.
        m_hud.ActivatePowerUp(() => PlayerController.PowerUp.Shield);
        Frames(1);
        VWidget blur = m_hud.m_blurBar.GetComponent<VWidget>(), circle = m_hud.m_circleBar.GetComponent<VWidget>();
        // One frame in, the blur is near full alpha and the circle has almost no width.
        Assert.True(blur.alpha > 0.9f && circle.screenLocation.width < 10);
        // Records every icon under Icons that was active on any of 40 frames.
        for (int i = 0; i < 40; i++)
        {
            Frames(1);
            foreach (Transform icon in GameObject.Find("Icons").transform)
                if (Shown(icon.name)) seen.Add(icon.name);
        }
        // Only three icons ever show while cycling.
        Assert.Equal(new[] { "Magnetism", "MegaJump", "Shield" }, seen.OrderBy(n => n));
        // At the end the chosen icon, the count and the background show, the label names the
        // power-up, and both effects are back at rest.
        Assert.True(Shown("Shield") && Shown("PowerUpCount") && Shown("Background"));
        Assert.False(Shown("Magnetism"));
        Assert.Equal("Shield", m_hud.m_powerUpLabel.text);
        Assert.Equal(0f, blur.alpha);
        Assert.Equal(100f, circle.screenLocation.width);
        Frames(60);
        Assert.True(Shown("Shield") && !Shown("Background"));
    }

    [Fact]
    public void HudWidgetsFollowThePlayer()
    {
        // The results fit a 1280 by 720 screen with y flipped: 720 − 200 gives 520 for the arrow.
        m_hud.RefreshJumpArrow(new Vector2(100, 200), 45, 25, true);
        Assert.Equal(new Rect(100, 520, 0, 0), m_hud.m_jumpArrow.screenLocation);
        Assert.Equal(0.5f, m_hud.m_jumpArrow.alpha);
        MainCamera();
        // The finger uses viewport coordinates: 0.5 × 1280 = 640 and (1 − 0.25) × 720 = 540.
        m_hud.ShowFinger(new Vector2(0.5f, 0.25f));
        Assert.Equal(new Rect(640, 540, 0, 0), m_hud.m_finger.screenLocation);
        m_hud.HideFinger();
        Assert.False(m_hud.m_finger.visible);

        m_hud.BarFlare();
        Frames(1);
        Assert.True(m_hud.m_blurBar.GetComponent<VWidget>().alpha > 0.9f);

        m_hud.ActivatePowerUp(() => PlayerController.PowerUp.Shield);
        // Interrupting straight after activation leaves the icon, count and background hidden.
        m_hud.InterruptPowerUp();
        Frames(40);
        Assert.False(Shown("Shield") || Shown("PowerUpCount") || Shown("Background"));
    }

    /// <summary>
    /// With 4 checkpoints to the boss, checkpoint 3 in story mode shows "3/4", checkpoint 5 shows
    /// no number, and other modes show only the number.
    /// </summary>
    [Theory]
    [InlineData(true, 3, "Checkpoint 3/4", PlayerController.PowerUp.MegaJump)]
    [InlineData(true, 5, "Checkpoint ", PlayerController.PowerUp.MegaJump)]
    [InlineData(false, 3, "Checkpoint 3", PlayerController.PowerUp.None)]
    public void AquireScreenShowsCheckpointAndPowerUp(bool history, int checkpoint, string label, PlayerController.PowerUp powerUp)
    {
        m_scene.m_historyMode = history;
        Make("BlockRoot", null, "BlockRoot");
        Add<LevelAssembler>("LevelController", null, "LevelController").m_checkpointsToBossfight = 4;
        PowerUpAquireScreen screen = Inactive<PowerUpAquireScreen>("Aquire");
        screen.gameObject.AddComponent<VWidget>();
        // One label and one texture each fill two fields of the screen.
        screen.m_aquiredLabel = screen.m_name = Add<VLabel>("Name");
        screen.m_checkpointLabel = Add<VLabel>("Checkpoint");
        screen.m_texture = screen.m_powerupBg = Add<VTexture>("Icon");
        Activate(screen);
        m_player.m_lastReachedCheckpoint = checkpoint;

        m_hud.m_aquireScreen = screen;
        m_hud.ShowAquireScreen(powerUp);
        Assert.Equal(label, screen.m_checkpointLabel.text);
        // The power-up background shows only for a real power-up, and the name is empty for None.
        Assert.Equal(powerUp != PlayerController.PowerUp.None, screen.m_powerupBg.active);
        Assert.Equal(powerUp == PlayerController.PowerUp.None ? "" : "Mega jump", screen.m_name.text);
        m_hud.HideAquireScreen();
        Assert.False(screen.GetComponent<VWidget>().active || screen.m_checkpointLabel.active);
    }

    [Fact]
    public void CheatCodeGivesItsPowerUp()
    {
        CheatFace[] faces = new CheatFace[2];
        for (int i = 0; i < 2; i++)
        {
            faces[i] = Add<VButton>("Face" + i).gameObject.AddComponent<CheatFace>();
            faces[i].m_faces = new[] { new Texture2D(), new Texture2D(), new Texture2D() };
        }
        ActivateCheatButton activate = Inactive<VButton>("Activate").gameObject.AddComponent<ActivateCheatButton>();
        activate.m_buttons = faces;
        // Two codes, one for each cheat name on the player; the faces start in the first code's
        // state, so its name shows.
        activate.m_cheats = new[] { 11, 21 };
        activate.m_statusLabel = Add<VLabel>("Status");
        Activate(activate);
        Frames(1);
        Assert.Equal("Magnet code", activate.m_statusLabel.text);

        // A face state matching no code shows "---" and deactivates the activate button.
        Click(faces[1]);
        Frames(1);
        Assert.Equal("---", activate.m_statusLabel.text);
        Assert.False(activate.GetComponent<VButton>().active);

        Click(faces[1]);
        Click(faces[1]);
        Click(faces[0]);
        Frames(1);
        // Three clicks on face 1 and one on face 0 match the second code; face 0 shows its second
        // texture.
        Assert.Same(faces[0].m_faces[1], faces[0].GetComponent<VButton>().style.normal.background);
        Assert.Equal("Jump code", activate.m_statusLabel.text);
        // Activating the matched cheat makes MegaJump the active power-up, and its icon shows once
        // the roulette has run.
        Click(activate);
        Frames(40);
        Assert.Equal(PlayerController.PowerUp.MegaJump, m_scene.m_activePowerUp);
        Assert.True(Shown("MegaJump"));
    }
}
