/*
 * Spins the object's VTexture at speed per second, independent of frame rate.
 */
using UnityEngine;

public class RotateTexture : MonoBehaviour 
{
    public float speed;

	private VTexture   m_texture;

    void    Awake()
    {
        m_texture = GetComponent<VTexture>();
    }

	void   	Update () 
    {
        m_texture.rotation += speed * Time.deltaTime;
    }
}
