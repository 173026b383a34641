/*
 * Keeps the widget active only when the running platform appears in m_platforms; an empty list
 * leaves it inactive.
 */
using UnityEngine;
using System;

public class PlatformVisible : MonoBehaviour 
{
    public RuntimePlatform[]    m_platforms;

	void            Awake()
	{
        GetComponent<VWidget>().active = Array.Exists( m_platforms, Eq );
    }

    bool Eq( RuntimePlatform rp )
    {
        return ( rp == Application.platform );
    }
}
