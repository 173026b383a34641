/*
 * Decides once, on the first frame, whether to show a minimum-version warning window, with its
 * texts read from PlayerPrefs. On a web player Start disables the component so the check never
 * runs. Elsewhere the window is shown only when the kill switch is off and SceneController reports
 * the version as not acceptable, and the component then disables itself.
 */
using UnityEngine;

public class OldVersionWindow : MonoBehaviour
{
    private bool firstUpdate;

    public VLabel m_Tittle;
    public VLabel m_Text;
    public VButton m_Button;

    void Start()
    {
        if( Application.isWebPlayer )
        {
            enabled = false;
            return;
        }
    }

    void Update()
    {
        if( !firstUpdate )
        {
            firstUpdate = true;

            m_Tittle.text = PlayerPrefs.GetString( "Warning"              , "warning"          );
            m_Text.text   = PlayerPrefs.GetString( "MinimumVersionText"   , "minimumversiontext" );
            m_Button.text = PlayerPrefs.GetString( "Ok"                   , "OK"               );

            bool killSwitch = false;
            // If the stored string does not parse as a boolean, TryParse leaves killSwitch false,
            // so the version check still decides.
            bool.TryParse( PlayerPrefs.GetString( "KillSwitch", false.ToString() ), out killSwitch );
            
            bool show = ( killSwitch ) ? false : !SceneController.Instance.AceptableVersion();

            VWidget widget = GetComponent<VWidget>();
            widget.active = show;
            widget.visible = show;

            if( show )
            {
                Window win = GetComponent<Window>();
                win.Activate();
            }

            enabled = false;
        }

    }
}
