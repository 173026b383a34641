/*
 * Keeps one controller alive across scene loads: Awake destroys any later copy, sets up locale,
 * tracking and the quality level, loads saved progress and applies the cached remote config. Scene
 * changes first load a Loading scene, then a coroutine loads the target asynchronously while
 * GetProgress reports its progress. Progress and per-mode summaries live in PlayerPrefs under a
 * save version number that LoadData checks to decide which keys exist. The remote XML config
 * supplies legal-text URLs, kill-switch and minimum-version values, which are copied into
 * PlayerPrefs for AceptableVersion and GetLegalText to use. Exits are reported to Tracking with
 * the current mode and checkpoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public class SceneController : MonoBehaviour {

    public enum LegalTextType
    {
        Privacy,
        Terms,
        Cookies
    }

    public delegate void TextReadyCallback(string text);

    /// <summary>
    /// Version of this build, compared with the server's minimum in AceptableVersion and used as
    /// that minimum when none is stored.
    /// </summary>
    private const string BUNDLE_VERSION = "1.4.0";
    /// <summary>
    /// Save format number written by SaveData; LoadData reads only keys that existed at the stored
    /// number, so adding saved keys means raising this and gating the new reads on it.
    /// </summary>
    private const int VERSION = 5;
    /// <summary>
    /// Seconds after Awake during which TrackExit reports nothing.
    /// </summary>
    private const float MIN_QUIT_TIME = 1.0f;
    /// <summary>
    /// Memory floor in megabytes, compared with SystemInfo.systemMemorySize.
    /// </summary>
    private const int MIN_MEMORY_FOR_HQ = 400;

    //Devices Names
    private const string LOW_NAME = "ANDROID_LOW";
    /// <summary>
    /// These must match quality level names in the project's quality settings, because the m_hq
    /// setter looks them up by exact name.
    /// </summary>
    private const string HIGH_NAME = "ANDROID_HIGH";

    /// <summary>
    /// When not empty, this language is passed to Locale.init instead of the default.
    /// </summary>
    public string m_forceLang;
    /// <summary>
    /// XML list of device models treated as low end; HighEndDevice expects a devices element
    /// containing device elements.
    /// </summary>
    public TextAsset m_androidLowDevices;

    [System.NonSerialized]
    public int m_selectedCharacter;
    [System.NonSerialized]
    public bool m_historyMode;
    [System.NonSerialized]
    public bool m_digiverse;
    [System.NonSerialized]
    public bool m_sound = true;

    [System.NonSerialized]
    public int       m_lastSeed = -1;
    [System.NonSerialized]
    public int       m_lastSeedDigi = -1;

    [System.NonSerialized]
    public bool      m_bossCheat;
    [System.NonSerialized]
    public bool m_toOutro;
    bool _m_hq;
    /// <summary>
    /// Setting this also switches the active quality level, HIGH_NAME for true and LOW_NAME for
    /// false; while it is false, LoadScene loads the Low variants of some scenes.
    /// </summary>
    public bool m_hq
    {
        get
        {
            return _m_hq;
        }
        set
        {
            _m_hq = value;
            var name = _m_hq ? HIGH_NAME : LOW_NAME;
            var level = System.Array.FindIndex(QualitySettings.names, name.Equals);
            QualitySettings.SetQualityLevel(level);
        }
    }

    //progress
    [System.NonSerialized]
    public int       m_lastCheckpointReached;
    [System.NonSerialized]
    public bool      m_bossDefeated;
    [System.NonSerialized]
    public bool      m_bossDefeatedOnce;

    [System.NonSerialized]
    public int       m_lastCheckpointReachedDigi;
    [System.NonSerialized]
    public bool      m_bossDefeatedDigi;
    [System.NonSerialized]
    public bool      m_bossDefeatedDigiOnce;

    //Progress
    [System.NonSerialized]
    public PlayerController.PowerUp m_activePowerUp;

    //Tracking timer
    float m_runTime;

    /// <summary>
    /// Holds the target scene between LoadScene and the delayed coroutine start, since the Loading
    /// scene is loaded in between.
    /// </summary>
    string m_toLoadScene;
    /// <summary>
    /// Async operation of the current load; Update clears it once done, after which GetProgress
    /// reports 0.
    /// </summary>
    AsyncOperation m_loading;

    SummaryCollector m_summaryCollector;

    private static SceneController _Instance = null;

    /// <summary>
    /// Looks up the scene's SceneController on first access and caches it; Awake compares against
    /// it to tell the first instance from later copies.
    /// </summary>
    public static SceneController Instance
    {
        get
        {

            if (_Instance == null)
            {
                _Instance = FindObjectOfType(typeof(SceneController)) as SceneController;
            }

            return _Instance;

        }

    }
	
   struct URLs
   {
       public DateTime m_nextCheckout;
       public string m_privacy;
       public string m_terms;
       public string m_cookies;
   }

    /// <summary>
    /// Texts fetched by GetLegalText, returned again when a later request fails.
    /// </summary>
    struct LegelTexts
    {
        public string m_privacy;
        public string m_terms;
        public string m_cookies;
    }

    URLs m_urls;
    LegelTexts m_legalTexts;

    //First open
    bool m_firstOpen;
    [HideInInspector]
    public bool m_loadedConfig;

    bool m_initialized = false;

	void Awake ()
    {
        m_runTime = Time.time;

        // Without a SummaryCollector on this object Awake stops here, leaving m_initialized false
        // so LoadScene, LoadData and SaveData return early.
        m_summaryCollector = GetComponent<SummaryCollector>();
        if (m_summaryCollector == null)
        {
            Debug.LogWarning("SummaryCollector not found");
            return;
        }

        // A copy brought in by reloading a scene is destroyed, so only the first controller
        // survives with DontDestroyOnLoad.
        if (Instance != this)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        m_urls = new URLs();
        DontDestroyOnLoad(gameObject);
        m_toLoadScene = "";

        m_sound = true;

        if (m_forceLang != "")
        {
            Locale.init(m_forceLang);
        }
        else
        {
            Locale.init();
        }

        Tracking.init();
        m_historyMode = true; //Check this always on first time of the app.
        m_hq = HighEndDevice();
        Debug.Log("DeviceModel: " + SystemInfo.deviceModel);
        Debug.Log("HighEnd device: " + (m_hq ? "Yes" : "No"));

        // Must be set before LoadData, which returns at once while this is false.
        m_initialized = true;

        LoadData();

        PlayPromotionalVideo();

        // Cada vez que se abre, mantenemos el último fichero recuperado
        InternetAccess.Instance.CheckInternet(CheckOutInternet);
        // Applies the last stored config text right away, so URLs and version values are set
        // before the CheckInternet callback reloads them.
        LoadConfigText(InternetAccess.Instance.GetLastConfigText());
        if (Application.isWebPlayer)
        {
            Application.runInBackground = true;
        }
	}

    void Update()
    {
        if (!m_initialized)
        {
            return;
        }

        // On Android the back key arrives as Escape and quits the app.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (m_loading != null && m_loading.isDone)
        {
            m_loading = null;
        }
    }

    public void LoadScene(string scene)
    {   
        if (!m_initialized)
        {
            return;
        }
        
        // Background running, turned on in Awake for the web player, is turned off at the first
        // scene change.
        if(Application.isWebPlayer)
        {
            Application.runInBackground = false;
        }
        // Low-quality devices load separate scenes: CharacterSelector becomes CharacterSelectorLow
        // and GameplayDigiverso becomes GameplayDigiversoLow; other names stay unchanged.
        if (!m_hq)
        {
            if (scene == "CharacterSelector" || scene.StartsWith("Gameplay"))
            {
                scene += "Low";
            }
        }
        Debug.Log("Start loading scene " + scene);
        m_toLoadScene = scene;
        // The Loading scene comes first, and the real load starts 0.1 seconds later from
        // I_StartChangeCorutine.
        Application.LoadLevel("Loading");
        Invoke("I_StartChangeCorutine", 0.1f);
        Debug.Log("Loading scene loaded, now start load itself");
    }

    private void I_StartChangeCorutine()
    {
        Debug.Log("Starting Load of " + m_toLoadScene);
        // StartCoroutine runs LoadGame up to its first yield at once, so LoadLevelAsync has
        // already read m_toLoadScene before the next line clears it.
        StartCoroutine(LoadGame());
        m_toLoadScene = "";
    }
            

    IEnumerator LoadGame()
    {
        Debug.Log("Loading Level");
        m_loading = Application.LoadLevelAsync(m_toLoadScene);
        Debug.Log("Loading Level: " + m_loading);
        yield return m_loading;
    }

    public void LoadData()
    {
        if (!m_initialized)
        {
            return;
        }

        // A missing Version key reads as 0, so a fresh install keeps the field defaults; for a
        // version 3 save, history and Digiverse progress load but the once-defeated flags keep
        // their defaults.
        int version = PlayerPrefs.GetInt("Version");
        Debug.Log("Save version: " + version);
        if (version > 0)
        {
            //History mode progress
            m_lastCheckpointReached = PlayerPrefs.GetInt("LastCheckpoint");
            m_lastSeed = PlayerPrefs.GetInt("LastSeed");

            m_bossDefeated = PlayerPrefs.GetInt("BossDefeated") > 0;
        }
        if (version > 2)
        {
            //Digiversely mode progress
            m_lastCheckpointReachedDigi = PlayerPrefs.GetInt("LastCheckpointDigiverse");
            m_lastSeedDigi = PlayerPrefs.GetInt("LastSeedDigiverse");

            m_bossDefeatedDigi = PlayerPrefs.GetInt("BossDefeatedDigiverse") > 0;
        }

        if (version > 4) {
            // Info used at levelSelector to block restart
            m_bossDefeatedOnce = PlayerPrefs.GetInt("BossDefeatedOnce") > 0;
            m_bossDefeatedDigiOnce = PlayerPrefs.GetInt("BossDefeatedDigiverseOnce") > 0;
        }
    }

    public void SaveData()
    {
        if (!m_initialized)
        {
            return;
        }

        PlayerPrefs.SetInt("Version", VERSION);
        PlayerPrefs.SetInt("LastCheckpoint", m_lastCheckpointReached);
        PlayerPrefs.SetInt("LastCheckpointDigiverse", m_lastCheckpointReachedDigi);
        PlayerPrefs.SetInt("LastSeed", m_lastSeed);
        PlayerPrefs.SetInt("LastSeedDigiverse", m_lastSeedDigi);

        PlayerPrefs.SetInt("BossDefeated", m_bossDefeated == true ? 1 : 0);
        PlayerPrefs.SetInt("BossDefeatedOnce", m_bossDefeatedOnce == true ? 1 : 0);
        PlayerPrefs.SetInt("BossDefeatedDigiverse", m_bossDefeatedDigi == true ? 1 : 0);
        PlayerPrefs.SetInt("BossDefeatedDigiverseOnce", m_bossDefeatedDigiOnce == true ? 1 : 0);

        // This flush also writes the summary keys set by SaveSummaryOverworld and
        // SaveSummaryDigiverse before they call this method.
        PlayerPrefs.Save();
    }

    public void LoadSummaryOverworld()
    {
        int version = PlayerPrefs.GetInt("Version");

        // Summary keys exist only from save version 4, so older saves leave the collector
        // untouched; the checkpoint count is not stored but copied from the progress LoadData
        // read.
        if (version > 3)
        {
            m_summaryCollector.m_bricksCollected = PlayerPrefs.GetInt("BricksOver");
            m_summaryCollector.m_combosMade = PlayerPrefs.GetInt("CombosOver");
            m_summaryCollector.m_destructionPoints = PlayerPrefs.GetInt("DestructionOver");
            m_summaryCollector.m_distanceTravelled = PlayerPrefs.GetInt("DistanceOver");
            m_summaryCollector.m_totalPoints = PlayerPrefs.GetInt("PointsOver");
            m_summaryCollector.m_powerups = PlayerPrefs.GetInt("PowerupsOver");
            m_selectedCharacter = PlayerPrefs.GetInt("CharacterOver");
            m_summaryCollector.m_checkpoints = m_lastCheckpointReached;
        }
    }

    /// <summary>
    /// Same as LoadSummaryOverworld, using the Digiverse keys and checkpoint.
    /// </summary>
    public void LoadSummaryDigiverse()
    {
        int version = PlayerPrefs.GetInt("Version");

        if (version > 3)
        {
            m_summaryCollector.m_bricksCollected = PlayerPrefs.GetInt("BricksDigi");
            m_summaryCollector.m_combosMade = PlayerPrefs.GetInt("CombosDigi");
            m_summaryCollector.m_destructionPoints = PlayerPrefs.GetInt("DestructionDigi");
            m_summaryCollector.m_distanceTravelled = PlayerPrefs.GetInt("DistanceDigi");
            m_summaryCollector.m_totalPoints = PlayerPrefs.GetInt("PointsDigi");
            m_summaryCollector.m_powerups = PlayerPrefs.GetInt("PowerupsDigi");
            m_selectedCharacter = PlayerPrefs.GetInt("CharacterDigi");
            m_summaryCollector.m_checkpoints = m_lastCheckpointReachedDigi;
        }
    }

    /// <summary>
    /// Stores the overworld summary and selected character, then calls SaveData to write progress
    /// and flush everything.
    /// </summary>
    public void SaveSummaryOverworld()
    {
        PlayerPrefs.SetInt("BricksOver", m_summaryCollector.m_bricksCollected);
        PlayerPrefs.SetInt("CombosOver", m_summaryCollector.m_combosMade);
        PlayerPrefs.SetInt("DestructionOver", m_summaryCollector.m_destructionPoints);
        PlayerPrefs.SetInt("DistanceOver", m_summaryCollector.m_distanceTravelled);
        PlayerPrefs.SetInt("PointsOver", m_summaryCollector.m_totalPoints);
        PlayerPrefs.SetInt("PowerupsOver", m_summaryCollector.m_powerups);
        PlayerPrefs.SetInt("CharacterOver", m_selectedCharacter);
        m_summaryCollector.m_checkpoints = m_lastCheckpointReached;
        Debug.Log("Checkpoint Saved " + m_lastCheckpointReached);

        SaveData();
    }

    public void SaveSummaryDigiverse()
    {
        PlayerPrefs.SetInt("BricksDigi", m_summaryCollector.m_bricksCollected);
        PlayerPrefs.SetInt("CombosDigi", m_summaryCollector.m_combosMade);
        PlayerPrefs.SetInt("DestructionDigi", m_summaryCollector.m_destructionPoints);
        PlayerPrefs.SetInt("DistanceDigi", m_summaryCollector.m_distanceTravelled);
        PlayerPrefs.SetInt("PointsDigi", m_summaryCollector.m_totalPoints);
        PlayerPrefs.SetInt("PowerupsDigi", m_summaryCollector.m_powerups);
        PlayerPrefs.SetInt("CharacterDigi", m_selectedCharacter);
        m_summaryCollector.m_checkpoints = m_lastCheckpointReachedDigi;
        Debug.Log("Checkpoint Saved " + m_lastCheckpointReachedDigi);

        SaveData();
    }

    /// <summary>
    /// Removes every PlayerPrefs key, including config values and the promotional video count;
    /// fields in memory keep their values.
    /// </summary>
    public void EraseData()
    {
        Debug.Log("EraseData()");
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Ranges from 0 to 1 during an async load and is 0 when no load is running.
    /// </summary>
    public float GetProgress()
    {
        return m_loading == null ? 0.0f : m_loading.progress;
    }

    /// <summary>
    /// Mute goes to every component under the Player and BlockRoot objects when they exist in the
    /// current scene, and to the MusicController, which must sit on this object; m_sound keeps the
    /// opposite of mute.
    /// </summary>
    public void Mute(bool mute)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            player.BroadcastMessage("Mute", mute);
        }
        GetComponent<MusicController>().Mute(mute);

        GameObject blocks = GameObject.FindGameObjectWithTag("BlockRoot");
        if (blocks)
        {
            blocks.BroadcastMessage("Mute", mute);
        }
        m_sound = !mute;
    }

    /// <summary>
    /// Returns the URL last read from the config, or an empty string for a value outside the enum.
    /// </summary>
    public string GetURL(LegalTextType type)
    {
        switch (type) {
            case LegalTextType.Cookies: return m_urls.m_cookies;
            case LegalTextType.Privacy: return m_urls.m_privacy;
            case LegalTextType.Terms: return m_urls.m_terms;
            default: return "";
        }
    }

    /// <summary>
    /// The connection flag is not used; whatever config text InternetAccess now holds is applied
    /// again.
    /// </summary>
    void CheckOutInternet(bool connected)
    {
        // Cuando vuelve a cargar la intro buscamos nuevamente conexión, al detectarla automáticamente se baja el fichero nuevo
        LoadConfigText(InternetAccess.Instance.GetLastConfigText());
    }

    /// <summary>
    /// A missing element makes an indexer return null and the next InnerText throw, which lands in
    /// the catch and applies the initial config from InternetAccess instead. PlayerPrefs are
    /// written only after every element was read, though m_urls may already hold the new cookie and
    /// privacy URLs.
    /// </summary>
    void LoadConfigText(string text)
    {
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(text);
            XmlElement endpoints = (XmlElement)xmlDoc.GetElementsByTagName("endpoints")[0];

            XmlElement contentElement = (XmlElement)endpoints.GetElementsByTagName("cookiepolicy")[0];
            m_urls.m_cookies = contentElement.InnerText;
            contentElement = (XmlElement)endpoints.GetElementsByTagName("privacypolicy")[0];
            m_urls.m_privacy = contentElement.InnerText;
            m_urls.m_terms = "";

            contentElement = (XmlElement)xmlDoc.GetElementsByTagName("killswitch")[0];
            string killSwitch = contentElement.InnerText;
            contentElement = (XmlElement)xmlDoc.GetElementsByTagName("minimumversion")[0];
            string minimumVersion = contentElement.InnerText;

            XmlElement messages = (XmlElement)xmlDoc.GetElementsByTagName("customvalues")[0];
            contentElement = (XmlElement)messages.GetElementsByTagName("killswitchtext")[0];
            string killSwitchText = contentElement.InnerText;
            contentElement = (XmlElement)messages.GetElementsByTagName("minimumversiontext")[0];
            string minimumVersionText = contentElement.InnerText;
            contentElement = (XmlElement)messages.GetElementsByTagName("ok")[0];
            string ok = contentElement.InnerText;
            contentElement = (XmlElement)messages.GetElementsByTagName("warning")[0];
            string warning = contentElement.InnerText;


            PlayerPrefs.SetString("CookiesLink", m_urls.m_cookies);
            PlayerPrefs.SetString("PrivacyLink", m_urls.m_privacy);
            PlayerPrefs.SetString("TermsLink", m_urls.m_terms);
            // Stored as True for any kill-switch text other than 0, and False for 0.
            PlayerPrefs.SetString("KillSwitch", (killSwitch != "0").ToString());
            PlayerPrefs.SetString("MinimumVersion", minimumVersion);
            
            PlayerPrefs.SetString("KillSwitchText", killSwitchText);
            PlayerPrefs.SetString("MinimumVersionText", minimumVersionText);
            PlayerPrefs.SetString("Ok", ok);
            PlayerPrefs.SetString("Warning", warning);

            Debug.Log(text);
            
        }
        catch (Exception e)
        {
            Debug.LogWarning("Corrupted XML config: " + e.Data);
            Debug.LogWarning(text);
            LoadConfigText(InternetAccess.Instance.RestoreToInitialConfig());
        }
    }

    /// <summary>
    /// Compares both strings as System.Version, part by part: with the 1.4.0 bundle, a stored
    /// minimum of 1.3.9 or 1.4.0 gives true and 1.5 gives false; with no stored minimum the bundle
    /// version is compared with itself, giving true.
    /// </summary>
    public bool AceptableVersion()
    {
        string minimumVersion = PlayerPrefs.GetString("MinimumVersion", BUNDLE_VERSION);

        Version versionBundle = null;
        Version versionMinimum = null;
        
        Version.TryParse(BUNDLE_VERSION, out versionBundle);
        Version.TryParse(minimumVersion, out versionMinimum);

        // An unreadable minimum stays null, which ranks below any version.
        return (versionBundle >= versionMinimum);
    }

    /// <summary>
    /// Coroutine that waits for the download, caches the text on success, then calls the callback
    /// with the cached text for that type; after a failed request the callback gets the last
    /// successful text, or null if none was fetched yet.
    /// </summary>
    public IEnumerator GetLegalText(LegalTextType type, TextReadyCallback callback)
    {
        WWW legalRequest = new WWW(GetURL(type));
        yield return legalRequest;
        
        if(!System.String.IsNullOrEmpty(legalRequest.error))
        {
            Debug.Log("While legal text, I've got: " + legalRequest.error);
        } else
        {
            switch (type)
            {
                case LegalTextType.Privacy: m_legalTexts.m_privacy = legalRequest.text; break;
                case LegalTextType.Terms: m_legalTexts.m_terms = legalRequest.text; break;
                case LegalTextType.Cookies: m_legalTexts.m_cookies = legalRequest.text; break;
            }
        }
        switch (type)
        {
            case LegalTextType.Privacy: callback(m_legalTexts.m_privacy); break;
            case LegalTextType.Terms: callback(m_legalTexts.m_terms); break;
            case LegalTextType.Cookies: callback(m_legalTexts.m_cookies); break;
        }
    }

    public void ResetSummary()
    {
        m_summaryCollector.Clear();
    }

    /// <summary>
    /// Unity passes true when the app goes to the background, and that counts as an exit too.
    /// </summary>
    void OnApplicationPause(bool exiting)
    {
        if (exiting)
            TrackExit();
    }

	void OnApplicationQuit()
    {
        TrackExit();
    }

    void TrackExit()
    {
        // Exits within MIN_QUIT_TIME seconds of Awake are ignored.
        if (Time.time < m_runTime + MIN_QUIT_TIME)
        {
            return;
        }

        Dictionary<string, string> param = new Dictionary<string, string>();

        // Any scene whose name starts with Gameplay, the Low variants included, counts as gameplay
        // and reports mode, active power-up, level and that level's checkpoint; elsewhere only the
        // scene name is sent.
        if (Application.loadedLevelName.StartsWith("Gameplay"))
        {
            param.Add("mode", m_historyMode ? "History" : "Infinite");

            param.Add("active_powerup", m_activePowerUp.ToString());

            if (m_digiverse)
            {
                param.Add("level", "Digiverse");
                param.Add("checkpoint", m_lastCheckpointReachedDigi.ToString());
            } else
            {
                param.Add("level", "Overworld");
                param.Add("checkpoint", m_lastCheckpointReached.ToString());
            }

            Tracking.instance.Log("ExitInsideGameplay", param);
        } else
        {
            param.Add("scene", Application.loadedLevelName);
            Tracking.instance.Log("ExitOutsideGameplay", param);
        }
    }


    /// <summary>
    /// Returns true only with at least 600 MB of memory, a device model absent from
    /// m_androidLowDevices and at least 750000 screen pixels; the 600 MB check makes that the
    /// effective memory floor.
    /// </summary>
    bool HighEndDevice()
    {
        // Memory is required
        if (!HasEnoughMemory())
        {
            return false;
        }

        // More detailed analyze
        if (SystemInfo.systemMemorySize < 600)
        {
            return false;
        }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(m_androidLowDevices.text);
        
        XmlNodeList devices = xmlDoc.GetElementsByTagName("devices");
        XmlNodeList deviceList = ((XmlElement)devices[0]).GetElementsByTagName("device");

        foreach (XmlElement device in deviceList)
        {
            Debug.Log("Testing for " + device.InnerText);
            // Model names must match as whole strings, ignoring case.
            if (device.InnerText.ToLower() == SystemInfo.deviceModel.ToLower())
            {
                return false;
            }
        }

        // Uses less than 750000 screen pixels - Determines low mid power
        if ((float)Screen.width * Screen.height < 750000f)
        {
            // For example 960x640 gives 614400 pixels and returns here, while 1280x720 gives
            // 921600 and goes on to return true.
            return false;
        }

        return true;
    }

    public bool HasEnoughMemory()
    {
        return SystemInfo.systemMemorySize >= MIN_MEMORY_FOR_HQ;
    }

    /// <summary>
    /// Plays the movie on each of the first three calls, counting views in PlayerPrefs: stored
    /// counts 0, 1 and 2 play and increment, and from 3 on nothing happens; Awake calls this once
    /// per launch, so it shows on the first three launches.
    /// </summary>
    public void PlayPromotionalVideo()
    {
        // Obtenemos el numero de veces que se ha visto el video promocional
        int viewsCount = PlayerPrefs.GetInt("PromVideoViews", 0);

        // Si el numero de veces visto es menor
        if (viewsCount < 3)
        {
            // Reproducimos el video a pantalla total
            Handheld.PlayFullScreenMovie("Ninjago.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);

            // Incrementamos el contador de visiones
            viewsCount++;
            // Guardamos el numero
            PlayerPrefs.SetInt("PromVideoViews", viewsCount);
        }
    }

}
