/*
 * Lays prefab blocks end to end under the BlockRoot object, along x normally and along y when the
 * SceneController is in digiverse mode. Awake needs active objects tagged SceneController and
 * BlockRoot, and it seeds one generator from the seed stored there, so the same seed repeats every
 * choice. Each GenerateNextBlock call places one gameplay block and counts it toward the next
 * checkpoint. It then fills the block with graphic blocks drawn from a second generator seeded
 * with that block's seed. Start places only the first block.
 */
using UnityEngine;

public class LevelAssembler : MonoBehaviour {
	
	public GameObject[]	m_blocks;
	public GameObject	m_checkpointBlock;
	public GameObject[]	m_graphicBlocks;
	public int			m_blocksPerCheckpoint;
	public int			m_checkpointsToBossfight;
	
	private SceneController	m_sceneController;
	private System.Random	m_random;
	private Transform		m_blockRoot;
	private float			m_nextBlockOffset = 0;
	private int				m_blocksSinceCheckpoint = 0;
	private int				m_checkpoints = 0;
	private bool			m_generating = false;
	
	void Awake () {
		m_sceneController = GameObject.FindGameObjectWithTag("SceneController").GetComponent<SceneController>();
		m_blockRoot = GameObject.FindGameObjectWithTag("BlockRoot").transform;
		
		//The same seed rebuilds the same level when a game is continued
		int seed = m_sceneController.m_digiverse ? m_sceneController.m_lastSeedDigi : m_sceneController.m_lastSeed;
		// A seed of -1 means no seed yet: a fresh one is drawn and stored for the current
		// universe.
		if(seed == -1) {
			seed = new System.Random().Next();
			if(m_sceneController.m_digiverse) {
				m_sceneController.m_lastSeedDigi = seed;
			} else {
				m_sceneController.m_lastSeed = seed;
			}
		}
		m_random = new System.Random(seed);
	}
	
	void Start () {
		GenerateNextBlock();
	}
	
	public void GenerateNextBlock() {
		// With m_blocksPerCheckpoint 3, calls one to three place ordinary blocks and the fourth
		// places a checkpoint, which resets the count. During a boss fight the count grows but no
		// checkpoint comes.
		bool checkpoint = m_blocksSinceCheckpoint >= m_blocksPerCheckpoint && !InBossFight();
		// Next never returns a negative number, so the modulo index stays in range, and the same
		// draw becomes the block's seed.
		int seed = m_random.Next();
		GameObject prefab = checkpoint ? m_checkpointBlock : m_blocks[seed % m_blocks.Length];
		
		PlayerController.GameMode mode = m_sceneController.m_digiverse ? PlayerController.GameMode.Digital : PlayerController.GameMode.Overworld;
		Vector3 direction = mode == PlayerController.GameMode.Digital ? Vector3.up : Vector3.right;
		
		GameObject blockObject = (GameObject)Instantiate(prefab, m_blockRoot.position + direction * m_nextBlockOffset, Quaternion.identity);
		blockObject.transform.parent = m_blockRoot;
		
		GameplayBlock block = blockObject.GetComponent<GameplayBlock>();
		
		if(checkpoint) {
			m_blocksSinceCheckpoint = 0;
			m_checkpoints++;
		} else {
			m_blocksSinceCheckpoint++;
		}
		m_generating = !checkpoint && !InBossFight();
		
		block.seed = seed;
		block.m_mode = mode;
		block.m_checkpointNbr = m_checkpoints;
		
		//Graphic blocks fill the gameplay block, their sizes adding up to its size
		System.Random random = new System.Random(seed);
		int filled = 0;
		// The loop stops when no graphic size still fits. For example, sizes 2 and 3 in a block of
		// size 4 can leave a gap.
		while(filled < block.m_size) {
			GameObject[] fitting = System.Array.FindAll(m_graphicBlocks, delegate(GameObject g) {
				int size = g.GetComponent<GraphicBlock>().m_size;
				return size > 0 && filled + size <= block.m_size;
			});
			if(fitting.Length == 0) {
				break;
			}
			GameObject graphicBlock = (GameObject)Instantiate(fitting[random.Next(fitting.Length)], blockObject.transform.position + direction * filled * 20F, Quaternion.identity);
			graphicBlock.transform.parent = transform;
			block.AddGraphicBlock(graphicBlock);
			filled += graphicBlock.GetComponent<GraphicBlock>().m_size;
		}
		
		// For example, a block of size 2 moves the next block 40 units on.
		m_nextBlockOffset += block.m_size * 20F;
	}
	
	//From the first block of a stretch until its checkpoint block is placed
	public bool IsGeneratingLevel() {
		return m_generating;
	}
	
	public bool InBossFight() {
		return m_sceneController.m_bossCheat || 
			(m_sceneController.m_historyMode && m_checkpoints >= m_checkpointsToBossfight);
	}
}
