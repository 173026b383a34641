/*
 * On click, sets the target widget's active flag to show.
 */
using UnityEngine;

public class ShowWidget : MonoBehaviour 
{
    public VWidget m_widget;
    public bool    show;

    void OnClick()
    {
        m_widget.active = show;
    }
}
