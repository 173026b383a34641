/*
 * Plays a timed effect on a widget and calls back when it ends. Awake puts the widget in its
 * resting state, and Activate stores a callback and restarts the timer. Update advances the effect
 * each frame while a callback is held. Deactivate restores the resting state, invokes the callback
 * and clears it, which stops Update.
 */
using UnityEngine;

public class VGFX : MonoBehaviour 
{
    public enum FX
    {
        Blur,
        Circle,
        Scale
    }

    public FX                   m_fx;
    public float                m_duration;

    /// <summary>
    /// Non-null only while an effect runs; Update uses it as the running flag.
    /// </summary>
    private Hud.vCallback       m_callback;
    private float               m_elapsedTime;

    private VWidget             m_widget;

    public AnimationCurve       m_scaleCurve;

    private Vector2             m_originalScale;

    private float               m_fullWidth;
    private float               m_fullHeight;
    private float               data3;

    private bool                m_initialized;

    void Awake()
    {
        m_widget = GetComponent<VWidget>();

        switch( m_fx )
        {
            case FX.Blur:
                m_widget.alpha = 0.0f;
                break;
            case FX.Circle:
                // Full size kept so Deactivate can restore it.
                m_fullWidth = m_widget.screenLocation.width;
                m_fullHeight = m_widget.screenLocation.height;
                m_widget.alpha = 0.0f;
                break;
            case FX.Scale:
                 m_widget.SetScale( m_scaleCurve.Evaluate( 0.0f ) );
                break;
        }

        m_initialized = true;
    }

    void Update()
    {
        if( !m_initialized ) return;
        if( m_callback == null ) return;

        // The effect ends on the first frame after m_duration is exceeded.
        if( m_elapsedTime > m_duration )
        {
            Deactivate();
            return;
        }

        switch( m_fx )
        {
            case FX.Blur:
                // Fades out linearly: with duration 2 and 0.5 seconds elapsed, alpha is 0.75.
                m_widget.alpha = 1.0f - ( m_elapsedTime / m_duration );
                break;
            case FX.Circle:
                // Grows from zero to full size while alpha follows half a sine wave, peaking at 1
                // at the midpoint and returning to 0 at the end.
                m_widget.screenLocation.width  = Mathf.Lerp( 0.0f, m_fullWidth, m_elapsedTime / m_duration );
                m_widget.screenLocation.height = Mathf.Lerp( 0.0f, m_fullHeight, m_elapsedTime / m_duration );
                
                m_widget.alpha = Mathf.Sin( Mathf.PI * m_elapsedTime / m_duration );
                break;
            case FX.Scale:
                print( "SCALEEEEEEEEEEEEEEEEE" );
                m_widget.SetScale( 10.0f );
                break;
        }

        // Time is added after drawing, so the first frame draws the effect at elapsed 0.
        m_elapsedTime += Time.deltaTime;
    }

    public void Activate( Hud.vCallback callback = null )
    {
        if( !m_initialized ) return; 
        
        // A null callback is replaced by Dummy so Deactivate can always invoke it; a non-null
        // value is also what marks the effect as running.
        m_callback = ( callback == null ) ? Dummy : callback;
        m_elapsedTime = 0.0f;
    }

    void Deactivate()
    {
        switch( m_fx )
        {
            case FX.Blur:
                m_widget.alpha = 0.0f;
                break;
            case FX.Circle:
                m_widget.screenLocation.width = m_fullWidth;
                m_widget.screenLocation.height = m_fullHeight;
                m_widget.alpha = 0.0f;
                break;
            case FX.Scale:
                 m_widget.SetScale( m_scaleCurve.Evaluate( 0.0f ) );
                break;
        }

        m_callback();
        m_callback = null;
    }

    void Dummy(){}
}
