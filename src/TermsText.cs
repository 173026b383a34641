/*
 * Puts a localized text asset into the label, loading the resource named m_baseName plus the
 * language string, so "Terms_" and "fr" give "Terms_fr". When that resource is missing it falls
 * back to the "en" variant.
 */
using UnityEngine;

public class TermsText : MonoBehaviour 
{
    public string m_baseName;

    void Start()
    {
        TextAsset text = (TextAsset)Resources.Load( m_baseName + Locale.Instance.GetLanguageString() );
        if( text == null )
        {
            Debug.LogWarning( "File " + m_baseName + Locale.Instance.GetLanguageString() + " not found, falling back to english" );
            GetComponent<VLabel>().text = ( (TextAsset)Resources.Load( m_baseName + "en" ) ).text;
            return;
        }

        GetComponent<VLabel>().text = text.text;
    }
}
