/*
 * Keeps one chunk's grid of blocks and its place in the spawner's grid of chunks.
 * ApplyAlternateChanges turns and shifts a structure's positions and queues each one in the
 * changes of the neighbouring chunk it falls in, and ApplyChanges later writes a chunk's queue
 * into its blocks. Initialize hides the chunk and, unless emptyStart is set, has ChunkBlocks fill
 * it from Spawner.seed; Expose shows it again.
 */
using UnityEngine;

public class Chunk : MonoBehaviour {
    public bool emptyStart;
    Block[,,] blocks = new Block[Spawner.width, Spawner.height, Spawner.length];
    Vector3 location;
    Spawner spawner;
    BlockChange changes = new BlockChange();

    public void SetIdentifier(string id) {
        gameObject.name = id;
    }

    public void SetLocation(Vector3 location) {
        this.location = location;
    }

    public Vector3 GetLocation() {
        return location;
    }

    public void SetSpawner(Spawner spawner) {
        this.spawner = spawner;
    }

    public void addBlock(Block block, int x, int y, int z) {
        blocks[x, y, z] = block;
    }

    public Block GetBlock(int x, int y, int z) {
        return blocks[x, y, z];
    }

    public void Initialize() {
        gameObject.SetActive(false);
        if (!emptyStart) {
            GetComponent<ChunkBlocks>().SpawnChunk(Spawner.seed);
        }
    }

    public void Expose() {
        gameObject.SetActive(true);
    }

    public Chunk GetNearChunk(Vector3 direction) {
        Vector3 near = location + direction;
        // Positions off the grid give null, so structure parts past the world edge are dropped;
        // SetLocation and SetSpawner must have been called first.
        if (near.x < 0 || near.y < 0 || near.z < 0 || near.x >= spawner.chunksX || near.y >= spawner.chunksY || near.z >= spawner.chunksZ) {
            return null;
        }
        return spawner.GetChunk((int)near.x, (int)near.y, (int)near.z);
    }

    public void ApplyAlternateChanges(BlockChange structure, Vector3 topLeft, int rot) {
        for (int i = 0; i < structure.positions.Count; i++) {
            Vector3 pos = structure.positions[i];
            for (int r = 0; r < rot; r++) {
                // Each quarter turn maps (x, z) to (z, 4 - x), so (0, 1, 4) becomes (4, 1, 4).
                pos = new Vector3(pos.z, pos.y, 4 - pos.x);
            }
            pos += topLeft;
            int x = Mathf.FloorToInt(pos.x / Spawner.width);
            int y = Mathf.FloorToInt(pos.y / Spawner.height);
            int z = Mathf.FloorToInt(pos.z / Spawner.length);
            // The y index is negated, so a position one chunk higher lands in the chunk whose y
            // index is one lower.
            Chunk c = GetNearChunk(new Vector3(x, -y, z));
            if (c != null) {
                c.changes.positions.Add(pos - new Vector3(x * Spawner.width, y * Spawner.height, z * Spawner.length));
                c.changes.types.Add(structure.types[i]);
            }
        }
    }

    public void ApplyChanges() {
        if (emptyStart) {
            return;
        }
        for (int i = 0; i < changes.positions.Count; i++) {
            Vector3 pos = changes.positions[i];
            blocks[(int)pos.x, (int)pos.y, (int)pos.z].SetBlock(changes.types[i]);
        }
    }
}
