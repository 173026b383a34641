/*
 * Runs the character selection screen: arrow keys and swipes move an index through four
 * characters, crossfade their focus animations and turn a target rotation by 90 degrees, which
 * LateUpdate eases the camera pivot toward. Select is ignored while the pivot is still turning; it
 * stores the choice in SceneController and picks the next scene from its digiverse and history
 * flags. The chosen scene is passed to SceneController.LoadScene from Update, not from Select.
 */
using UnityEngine;
using System.Collections.Generic;


public class SelectionController : MonoBehaviour
{
    private const string ANIM_FOCUS = "selection_screen_focus";
    private const string ANIM_UNFOCUS = "selection_screen";
    private const float SWIPE_DISTANCE = 0.1f;

    public GameObject m_cameraPivot;
    public float m_rotationSpeed;
    public VButton m_selectButton;
    public Animation[] m_charAnimation;
    public AudioClip m_changeCharacter;
    public AudioClip m_selectCharacter;

    /// <summary>
    /// Order must match m_charAnimation, which is indexed with the same value; these names also
    /// serve as translation keys and tracking values.
    /// </summary>
    private string[] m_names = new string[]{ "Zane", "Kai", "Jay", "Cole" };

    private SceneController m_sceneController;

    private AudioSource m_sound;

    private int m_selectedCharacter;

    /// <summary>
    /// Target rotation held on a separate new GameObject, turned by Next and Previous and followed
    /// by the camera pivot.
    /// </summary>
    private Transform m_endTransform;
    private bool m_moving;

    /// <summary>
    /// Viewport position where the last press began, compared with the release position to detect a
    /// swipe.
    /// </summary>
    private Vector3 m_pushPoint;

    private string m_toLoad;
    bool m_initialized = false;

    // Use this for initialization
    void Awake()
    {
        Debug.Log("estoy en characterselector");
        m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
        if (m_sceneController == null)
        {
            Debug.LogError("SceneController not found in " + GameObject.FindGameObjectWithTag("SceneController").name);
            return;
        }

        GameObject pivot = new GameObject();
        m_endTransform = pivot.transform;
        /// 2. Copy the values of the current transform
        m_endTransform.localPosition = m_cameraPivot.transform.localPosition;
        m_endTransform.localRotation = m_cameraPivot.transform.localRotation;
        m_endTransform.localScale = m_cameraPivot.transform.localScale;
        m_moving = false;
        // Selection starts at index 0, so the button text and the first focus animation show the
        // first character.
        m_selectButton.text = Locale.Instance.Translate("Select") + "\n" + Locale.Instance.Translate(m_names[m_selectedCharacter]);

        //Sounds
        m_sound = gameObject.AddComponent<AudioSource>();
        //Animations
        foreach (Animation anim in m_charAnimation)
        {
            // ClampForever holds each clip on its last frame, so a focused or unfocused pose stays
            // after the clip ends.
            anim[ANIM_FOCUS].wrapMode = WrapMode.ClampForever;
            anim[ANIM_UNFOCUS].wrapMode = WrapMode.ClampForever;
        }
        m_charAnimation[0].Play(ANIM_FOCUS);
        m_initialized = true;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("estoy en characterselector update");
        if (!m_initialized)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl))
        {
            Select();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            Previous();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            Next();
        }

        // Viewport x runs from 0 to 1, so a swipe needs the release more than a tenth of the
        // screen width from the press: pressing at 0.6 and releasing at 0.4 gives 0.2 and calls
        // Next, the reverse calls Previous.
        Vector3 pressPoint = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            m_pushPoint = pressPoint;
        }
        if (Input.GetMouseButtonUp(0) && Mathf.Abs(m_pushPoint.x - pressPoint.x) > SWIPE_DISTANCE)
        {
            if ((m_pushPoint.x - pressPoint.x) > 0)
            {
                Next();
            } else
            {
                Previous();
            }
        }

        // A scene set by Select is requested here and then cleared, so it is requested once.
        if (!string.IsNullOrEmpty(m_toLoad))
        {
            m_sceneController.LoadScene(m_toLoad);
            m_toLoad = null;
        }

    }

    void LateUpdate()
    {
        // Unity's quaternion comparison is approximate, so the lerp eventually counts as arrived
        // and m_moving turns false, which lets Select run again.
        if (m_endTransform.localRotation != m_cameraPivot.transform.localRotation)
        {
            m_cameraPivot.transform.localRotation = Quaternion.Lerp(m_cameraPivot.transform.localRotation, m_endTransform.localRotation, Time.deltaTime * m_rotationSpeed);
            m_moving = true;
        }
        else {
            m_moving = false;
        }
    }

    public void Select()
    {
        if (m_moving)
        {
            return;
        }
        m_sound.clip = m_selectCharacter;
        m_sound.Play();

        // Guardamos la seleccion para tenerla en cuenta durante el juego y 
        // volver una vez terminado el juego
        m_sceneController.m_selectedCharacter = m_selectedCharacter;

        LogSelection();

        // Digiverse with history loads IntroDigiverse, Digiverse without it goes straight to
        // GameplayDigiverso (which LoadScene turns into its Low variant on low-quality devices),
        // and otherwise Intro or DummyIntro.
        if (m_sceneController.m_digiverse)
        {
            if (m_sceneController.m_historyMode)
            {
                m_toLoad = "IntroDigiverse";
            } else
            {
                m_toLoad = "GameplayDigiverso";
            }
        } else if (m_sceneController.m_historyMode)
        {
            m_toLoad = "Intro";
        } else
        {
            m_toLoad = "DummyIntro";
        }
    }

    public void Previous()
    {
        m_sound.clip = m_changeCharacter;
        m_sound.Play();

        m_charAnimation[m_selectedCharacter].CrossFade(ANIM_UNFOCUS);
        m_selectedCharacter--;
        // Wraps below zero: from index 0 it becomes -1 and then 3.
        while (m_selectedCharacter < 0)
        {
            m_selectedCharacter += m_names.Length;
        }
        m_charAnimation[m_selectedCharacter].CrossFade(ANIM_FOCUS);
        m_endTransform.Rotate(Vector3.up * 90.0f);

        m_selectButton.text = Locale.Instance.Translate("Select") + "\n" + Locale.Instance.Translate(m_names[m_selectedCharacter]);
    }

    public void Next()
    {
        m_sound.clip = m_changeCharacter;
        m_sound.Play();

        m_charAnimation[m_selectedCharacter].CrossFade(ANIM_UNFOCUS);
        m_selectedCharacter++;
        // Wraps past the end: from index 3 it becomes 4 and then 0.
        while (m_selectedCharacter >= m_names.Length)
        {
            m_selectedCharacter -= m_names.Length;
        }
        m_charAnimation[m_selectedCharacter].CrossFade(ANIM_FOCUS);
        m_endTransform.Rotate(Vector3.up * -90.0f);

        m_selectButton.text = Locale.Instance.Translate("Select") + "\n" + Locale.Instance.Translate(m_names[m_selectedCharacter]);
    }

    public void LogSelection()
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("name", m_names[m_selectedCharacter]);
        Tracking.instance.Log("Character Selection", param);
    }
}
