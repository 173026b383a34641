/*
 * Tests level assembly. Each test boots a scene, builds inactive prefabs: a two-unit block holding
 * a Spike and a MockModel child, a one-unit checkpoint block with a spawn point, a graphic block
 * and a spike obstacle. It then activates a LevelAssembler with them. After a few frames it
 * inspects the clones under the BlockRoot-tagged object: positions along x, or y in the digiverse,
 * checkpoint numbering, obstacle replacement, culling, next-level generation, boss-fight state and
 * low-quality trimming.
 */
using UnityEngine;
using Xunit;

public class LevelTests : World
{
    readonly SceneController m_scene;

    public LevelTests() { m_scene = Boot(); }

    static GameObject Prefab(string name, int size, bool checkpoint = false)
    {
        GameObject prefab = Make(name);
        prefab.SetActive(false);
        GameplayBlock block = prefab.AddComponent<GameplayBlock>();
        block.m_size = size;
        block.m_isCheckpoint = checkpoint;
        return prefab;
    }

    LevelAssembler Level(int blocksPerCheckpoint, int checkpointsToBossfight)
    {
        // The camera starts at the origin, so the first block is in view until it moves to x 500.
        MainCamera().transform.position = new Vector3(0, 0, -10);
        Make("BlockRoot", null, "BlockRoot");
        GameObject spike = Make("Spike");
        spike.SetActive(false);
        GameObject block = Prefab("Block", 2);
        // Blocks carry a Spike child that is replaced by a clone of the factory's spike obstacle.
        Make("Spike", block.transform);
        Make("MockModel", block.transform);
        GameObject checkpoint = Prefab("Checkpoint", 1, true);
        checkpoint.GetComponent<GameplayBlock>().m_fixSpawn = Make("Spawn");
        checkpoint.GetComponent<GameplayBlock>().m_fixSpawnPoint = Make("SpawnPoint", checkpoint.transform).transform;
        // The spawn lands at the checkpoint's position plus (5, 1, 0): a checkpoint at x 40 gives
        // (45, 1, 0).
        checkpoint.GetComponent<GameplayBlock>().m_fixSpawnPoint.localPosition = new Vector3(5, 1, 0);
        GameObject graphic = Make("Graphic");
        graphic.SetActive(false);
        graphic.AddComponent<GraphicBlock>().m_size = 1;

        LevelAssembler level = Inactive<LevelAssembler>("LevelController", null, "LevelController");
        level.gameObject.AddComponent<PrefabFactory>().m_obstacles = new[] { spike };
        level.m_blocks = new[] { block };
        level.m_checkpointBlock = checkpoint;
        level.m_graphicBlocks = new[] { graphic };
        level.m_blocksPerCheckpoint = blocksPerCheckpoint;
        level.m_checkpointsToBossfight = checkpointsToBossfight;
        Activate(level);
        return level;
    }

    static GameplayBlock Block(int index)
    {
        return GameObject.FindGameObjectWithTag("BlockRoot").transform.GetChild(index).GetComponent<GameplayBlock>();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BlocksChainToACheckpointWhileLoadingBlinks(bool digiverse)
    {
        m_scene.m_digiverse = digiverse;
        LevelAssembler level = Level(2, 5);
        BlinkLoading blink = Inactive<VWidget>("Loading").gameObject.AddComponent<BlinkLoading>();
        blink.m_blinkSpeed = 1;
        Activate(blink);
        Frames(1);
        // While blocks are being generated, the loading widget is active; once done it is hidden.
        Assert.True(level.IsGeneratingLevel());
        Assert.True(blink.GetComponent<VWidget>().active);

        Frames(3);
        Assert.False(level.IsGeneratingLevel());
        Assert.False(blink.GetComponent<VWidget>().active);
        Assert.Equal(3, GameObject.FindGameObjectWithTag("BlockRoot").transform.childCount);
        Vector3 step = digiverse ? Vector3.up : Vector3.right;
        // Each size unit takes 20 world units: two blocks of size 2 put the checkpoint at 80.
        Assert.Equal(new[] { step * 0, step * 40, step * 80 }, new[] { Block(0).transform.position, Block(1).transform.position, Block(2).transform.position });
        Assert.True(Block(2).m_isCheckpoint);
        // The checkpoint block ends the first chain and is numbered 1.
        Assert.Equal(1, Block(2).m_checkpointNbr);
        Assert.NotNull(Block(0).transform.Find("Spike(Clone)"));
        Assert.Null(Block(0).transform.Find("Spike"));
        Assert.Equal(5, level.transform.childCount);
        // Only the current mode's seed is stored; in the digiverse the overworld seed stays -1.
        Assert.Equal(digiverse, m_scene.m_lastSeed == -1);
        Assert.NotEqual(-1, digiverse ? m_scene.m_lastSeedDigi : m_scene.m_lastSeed);
    }

    [Fact]
    public void BlocksShowWhenVisibleAndTheNextLevelReplacesThem()
    {
        LevelAssembler level = Level(1, 5);
        Frames(3);
        GameplayBlock first = Block(0), checkpoint = Block(1);
        Assert.True(first.transform.GetChild(0).gameObject.activeSelf);
        Camera.main.transform.position = new Vector3(500, 0, -10);
        Frames(1);
        Assert.False(first.transform.GetChild(0).gameObject.activeSelf);

        // The next level removes the first block; a destroyed Unity object compares as false.
        checkpoint.GenerateNextLevel();
        Frames(1);
        Assert.False(first);
        Assert.Equal(4, level.transform.childCount);
        // The remaining checkpoint sits at 40 with size 1, so the new block starts at 60.
        Assert.Equal(60f, Block(1).transform.position.x);
        Assert.Equal(new Vector3(45, 1, 0), GameObject.Find("Spawn(Clone)").transform.position);
    }

    [Fact]
    public void HistoryReachesTheBossFightAndTheCheatForcesIt()
    {
        // In infinite mode the level is never in a boss fight, even with one checkpoint to go.
        m_scene.m_historyMode = false;
        LevelAssembler level = Level(1, 1);
        Frames(3);
        Assert.False(level.InBossFight());

        BossCheatButton cheat = Add<VButton>("Boss").gameObject.AddComponent<BossCheatButton>();
        // The cheat forces the boss fight on, relabels the button, and a second click turns it
        // off.
        Click(cheat);
        Assert.True(level.InBossFight());
        Assert.Equal("Deact. Boss", cheat.GetComponent<VButton>().text);
        Click(cheat);
        Assert.False(level.InBossFight());

        // In story mode, one checkpoint to the boss fight is already enough.
        m_scene.m_historyMode = true;
        Assert.True(level.InBossFight());
        // A next level generated during the boss fight still holds three blocks.
        Block(1).GenerateNextLevel();
        Frames(5);
        Assert.False(level.IsGeneratingLevel());
        Assert.Equal(3, GameObject.FindGameObjectWithTag("BlockRoot").transform.childCount);
    }

    [Fact]
    public void LowQualityDropsEncodingAnimationsAndDoorsOpen()
    {
        m_scene.m_hq = false;
        LevelAssembler level = Level(1, 5);
        Animation encoding = Make("Encoding", level.m_blocks[0].transform).AddComponent<Animation>();
        encoding.clips = new[] { "DIGI_ENCODING" };
        Animation door = Make("Door", level.m_checkpointBlock.transform).AddComponent<Animation>();
        door.clips = new[] { "open" };
        level.m_checkpointBlock.GetComponent<GameplayBlock>().m_leftDoorAnimation = door;
        Frames(3);
        // In low quality, clones lose Animation components that play DIGI_ENCODING.
        Assert.Null(Block(0).transform.Find("Encoding").GetComponent<Animation>());

        // Only the clone's door plays: the left-door field is remapped to the clone's own
        // Animation, so the prefab's door stays still.
        Block(1).OpenDoor(GameplayBlock.Direction.Up);
        Block(1).OpenDoor(GameplayBlock.Direction.Left);
        Assert.True(Block(1).transform.Find("Door").GetComponent<Animation>().isPlaying);
        Assert.False(door.isPlaying);
    }
}
