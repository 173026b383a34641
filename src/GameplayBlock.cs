using UnityEngine;
using System.Collections;

public class GameplayBlock : MonoBehaviour {
	
	public enum Direction {
		Up,
		Down,
		Left,
		Right
	}

	public int				m_size;
	public bool				m_isCheckpoint;
	public GameObject		m_fixSpawn;
	public Transform		m_fixSpawnPoint;
	public Animation		m_leftDoorAnimation;
	public Animation		m_rightDoorAnimation;
	public Animation		m_upDoorAnimation;
	public Animation		m_downDoorAnimation;

	public static bool CancelAnimationsAndFlare = true;
	
	private LevelAssembler	m_levelAssembler;
	
	private GameObject[]	m_graphicBlocks;
	private int				m_nextGraphicBlockIdx;

	private bool			m_appearedOnScreen = false;
	
	[System.NonSerialized]
	public int				seed = 0;
	[System.NonSerialized]
	public PlayerController.GameMode		m_mode;
	[System.NonSerialized]
	public int				m_checkpointNbr;
	
	private bool			m_activated = false;	//Si activates deactivates every child of this object
													//When not on screen
	private bool			m_initialized = false;
	
	void Awake () {
		//Try to find levelAssembler
		m_levelAssembler = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelAssembler>();
		
		//If not found, raise an error
		if(m_levelAssembler == null) {
			Debug.LogError("LevelAssembler not found on LevelController");
			return;
		}
		
		//Inicialize inner arrays
		//Reserve m_size gameObjects
		m_graphicBlocks = new GameObject[m_size];
		m_nextGraphicBlockIdx = 0;

		m_appearedOnScreen = false;
		
		PrefabFactory pf = GameObject.FindGameObjectWithTag("LevelController").GetComponent<PrefabFactory>();
		
		//Instanciate a copy of every child
		
		//We need a snapshot of the children array
		ArrayList children = new ArrayList();
		foreach(Transform child in transform) {
			children.Add(child);
		}
		
		foreach(Transform child in children) {
			GameObject childObject = child.gameObject;
			GameObject original = pf.GetObstacle(childObject.name);
			
			//if the gameObject name match a game object name then replace it
			if(original != null) {		
				GameObject replace = (GameObject)Instantiate(original, childObject.transform.position, childObject.transform.rotation);
				replace.transform.parent = childObject.transform.parent;
				DestroyImmediate(childObject);
			}
			//otherwise do nothing, keep the original object child
			else if (!m_isCheckpoint &&
					 childObject.name != "MockModel" &&
					 !childObject.name.EndsWith("Point")) {
				Debug.LogWarning ("Not replacing object " + childObject.name + " from block " + gameObject.name);
			}
		}

	    m_initialized = true;
	}
	
	void Start () {
		
		//If the block is no initialized then return
		if(!m_initialized) {
			return;
		}
		
		//If its not a checkpoint then disable the every child
		if(!m_isCheckpoint) {
			foreach(Transform child in transform) {
				child.gameObject.SetActive(false);
			}
		}
		
		//Not activated
		m_activated = false;
		
		//If its started, its just because its visible
		if(m_isCheckpoint) {
			m_appearedOnScreen = true;
		}

		if(CancelAnimationsAndFlare) {
			CheckFlareAndAnimations();
		}


	}

	private void CheckFlareAndAnimations() {
		bool hq = FindObjectOfType<SceneController>().m_hq;
		
		if(!hq) {
			
			//With new lowq models we can remove animation component from blocks in lowq
			Animation[] anims = GetComponentsInChildren<Animation>(true);
			
			foreach(Animation anim in anims) {
				if(anim["DIGI_ENCODING"] != null) {
					Destroy(anim);
				}
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		//If the block is no initialized then return
		if(!m_initialized) {
			return;
		}
		
		//Check visibility for activation and desactivation
		if(!m_isCheckpoint) {
			
			if(IsVisible() && !m_activated) { // Actívalo si está visible y no lo está
				foreach(Transform child in transform) {
					child.gameObject.SetActive(true);
				}			
				m_activated = true;
			} else if(!IsVisible() && m_activated) { //desactívalo si no está visible y está activado
				foreach(Transform child in transform) {
					child.gameObject.SetActive(false);
				}
				m_activated = false;
			}
			
		}
		
		//Check for generate next block
		if(m_appearedOnScreen) {
			return;
		}
		
		if(m_levelAssembler.InBossFight()) { //En caso de boss fight genéralo en el mismo momento en que aparece el trigger
			if(!m_appearedOnScreen && IsVisible()) {
					m_appearedOnScreen = true;
					m_levelAssembler.GenerateNextBlock();
			}
		} else if(!m_isCheckpoint && !m_appearedOnScreen) {
						m_appearedOnScreen = true;
						m_levelAssembler.GenerateNextBlock();		
			}
	}
	
	public void AddGraphicBlock(GameObject graphicBlock) {
		if(!m_initialized) {
			return;
		}
		
		m_graphicBlocks[m_nextGraphicBlockIdx] = graphicBlock;
		m_nextGraphicBlockIdx++;
	}
	
	private bool IsVisible() {
		
		Vector3 v = transform.position - Camera.main.transform.position;
		Vector3 i = transform.position + (m_mode == PlayerController.GameMode.Digital?Vector3.up:Vector3.right) * m_size * 20F - Camera.main.transform.position;
		
		return v.x < 60F && i.x > -60F && 
				v.y < 35F && i.y > -35F ;
	}
	
	void OnDestroy() {
		if(!m_initialized) {
			return;
		}
		
		//Destroy every associated graphic block
		foreach(GameObject graphicBlock in m_graphicBlocks) {
			if(graphicBlock != null) {
				Destroy(graphicBlock);
			}
		}
	}
	
	public void OpenDoor(Direction direction) {
		switch(direction) {
		case Direction.Up:
			if(m_upDoorAnimation == null)
				return;
			m_upDoorAnimation.Play();
			break;
		case Direction.Down:
			if(m_downDoorAnimation == null)
				return;
			m_downDoorAnimation.Play();
			break;
		case Direction.Left:
			if(m_leftDoorAnimation == null)
				return;
			m_leftDoorAnimation.Play();
			break;
		case Direction.Right:
			if(m_rightDoorAnimation == null)
				return;
			m_rightDoorAnimation.Play();
			break;
		}
	}
	
	public void GenerateNextLevel() {
		
		GameObject level = transform.parent.gameObject;
		for(int i=0;i<level.transform.childCount;i++) {
			GameObject obj = level.transform.GetChild(i).gameObject;
			if(obj != gameObject) {
				Destroy(obj);
			}
		}
		
		m_levelAssembler.GenerateNextBlock();
		
		GenerateFixedSpawn();
	}
	
	public void GenerateFixedSpawn() {
		if(m_fixSpawn != null && m_fixSpawnPoint != null) {
			GameObject go = (GameObject)Instantiate(m_fixSpawn, m_fixSpawnPoint.position, Quaternion.identity);
			go.transform.parent = transform.parent;
		}
	}
	
}
