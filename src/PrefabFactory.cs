/*
 * Returns the first obstacle prefab whose name matches exactly, or null when none matches.
 */
using UnityEngine;

public class PrefabFactory : MonoBehaviour {
	
	public GameObject[] m_obstacles;
	
	public GameObject GetObstacle(string name) {
		foreach(GameObject obstacle in m_obstacles) {
			if(obstacle.name == name) {
				return obstacle;
			}
		}
		return null;
	}
}
