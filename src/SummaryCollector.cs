/*
 * Holds the per-run statistics that SceneController reads from and writes to per-mode PlayerPrefs
 * keys, and Clear resets them between runs.
 */
using UnityEngine;


public class SummaryCollector : MonoBehaviour {

    public int m_bricksCollected;
    public int m_combosMade;
    public int m_destructionPoints;
    public int m_distanceTravelled;
    public int m_totalPoints;

    public int m_checkpoints;

    public int m_powerups;

    public int m_character;

    public void Clear()
    {
        m_bricksCollected = 0;
        m_combosMade = 0;
        m_destructionPoints = 0;
        m_distanceTravelled = 0;
        m_totalPoints = 0;
        m_checkpoints = 0;

        // Power-ups restart at one rather than zero.
        m_powerups = 1;

        m_character = 0;
    }
}
