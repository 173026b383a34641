/*
 * Carries only a public size value and has no behaviour.
 */
using UnityEngine;

public class GraphicBlock : MonoBehaviour {
	
	public int m_size;
}
