/*
 * Scatters trees over the generated terrain. It walks the surface on an irregular grid and reads
 * each height from the same noise used for the terrain. It then stamps tree or palm structures
 * from StructureManager into the chunk holding the block above that surface and into the chunk
 * returned by GetNearChunk(0,-1,0).
 */
using UnityEngine;

public class TreeSpawner : MonoBehaviour {
    static int spacing = 14;

    static int seed = 1729;

    public static Spawner world;

    public static void Do() {
        // Steps are 2 or 3 blocks, since the upper bound is exclusive, and a two-block margin is
        // kept from the world edges.
        for (int x = 2; x < world.chunksX*Spawner.width-2; x += Random.Range(2,4)) {
            for (int z = 2; z < world.chunksZ * Spawner.length - 2; z += Random.Range(2, 4)) {
                int height = (int)ChunkBlocks.GetPerlinValue(x, z);

                Block b = world.GetBlock(x,height+1, z);
                
                // Ordinary trees need heights 26 to 31, while palms grow only at 24, just above
                // the water level of 23. Each gets a 1 in 14 chance.
                if (height < ChunkBlocks.snowPeak - 1 && height > ChunkBlocks.waterLevel + 2 && Random.Range(0,spacing) == 1) {
                    SpawnTree(b);
                }
                else if (height <= ChunkBlocks.waterLevel + 1 && height > ChunkBlocks.waterLevel && Random.Range(0, spacing) == 1) {
                    SpawnPalmTree(b);
                }

            }
        }
    }

    static void SpawnTree(Block origin) {
        BlockChange structure = StructureManager.GetStructure("tree");
        Chunk c = origin.getChunk();
        // Shifts the structure's corner two blocks back in x and z from the origin block.
        Vector3 topLeft = origin.GetLocalPos() + new Vector3(-2, 0, -2);


        c.ApplyAlternateChanges(structure, topLeft, 0);

        BlockChange structure2 = StructureManager.GetStructure("tree pt 2");

        c.GetNearChunk(new Vector3(0, -1, 0)).ApplyAlternateChanges(structure2, topLeft, 0);
    }

    static void SpawnPalmTree(Block origin) {
        int rot = Random.Range(0, 4);
        BlockChange structure = StructureManager.GetStructure("palm tree 1");
        Chunk c = origin.getChunk();
        Vector3 topLeft = origin.GetLocalPos() + new Vector3(-2, 0, -2);

        // Nudges the corner one block in the direction picked by the rotation, which is also
        // passed on to the structure.
        switch (rot) {
            case 0:
                topLeft += new Vector3(0, 0, -1);
                break;
            case 1:
                topLeft += new Vector3(-1, 0, 0);
                break;
            case 2:
                topLeft += new Vector3(0, 0, 1);
                break;
            case 3:
                topLeft += new Vector3(1, 0, 0);
                break;
        }

        c.ApplyAlternateChanges(structure, topLeft, rot);

        BlockChange structure2 = StructureManager.GetStructure("palm tree 2");

        c.GetNearChunk(new Vector3(0, -1, 0)).ApplyAlternateChanges(structure2, topLeft, rot);
    }
}
