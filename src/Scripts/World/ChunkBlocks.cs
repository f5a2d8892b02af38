/*
 * Builds one chunk's blocks from layered Perlin height. Each column samples the terrain height at
 * its world position, then every layer gets a cube that starts as dirt. That cube is then retyped
 * as water, sand, snow, grass, stone or metal, or hidden when it lies above the ground and above
 * the water line. GetPerlinValue is static so that tree placement can sample the same surface.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChunkBlocks : MonoBehaviour {
    [SerializeField] GameObject cube;
    /// <summary>
    /// Absolute height below which blocks become stone or metal; it is also added as a floor to
    /// every Perlin height.
    /// </summary>
    static int ground = 10;
    Chunk chunk;
    List<Vector2> trees = new List<Vector2>();
    static int scale = 30;
    static float size = 0.05f;

    public static readonly float waterLevel = 23;
    public static readonly float snowPeak = 33;

    public void SpawnChunk(int seed) {
        chunk = transform.root.gameObject.GetComponent<Chunk>();
        for (int h = 0; h < Spawner.width; h++) {
            for (int l = 0; l < Spawner.length; l++) {
                float worldX = h + chunk.GetLocation().x * Spawner.width;
                float worldZ = l + chunk.GetLocation().z * Spawner.length;

                int perlin = (int)GetPerlinValue(worldX, worldZ);
                for (int item = 0; item < Spawner.height; item++) {
                    Vector3 currentPos = new Vector3(h, item, l) + transform.position;
                    GameObject block = Instantiate(cube, currentPos, Quaternion.identity);
                    block.transform.SetParent(transform);
                    Block blockOB = block.GetComponent<Block>();
                    blockOB.parentChunk = chunk;
                    blockOB.localPos = currentPos - transform.position;
                    blockOB.typeName = "dirt";

                    chunk.addBlock(blockOB, h, item, l);

                    // Converts the layer into an absolute height that grows upward. With
                    // Spawner.height 5, chunksY 8 and a chunk location y of 3, layer 2 gives 2 +
                    // 5*5 = 27.
                    int chunkHeight = item + (int)((Spawner.instance.chunksY - chunk.GetLocation().y) * Spawner.height);
                    if (chunkHeight > perlin) {
                        if (chunkHeight <= waterLevel) {
                            blockOB.SetBlock("water4");
                        } else {
                            block.SetActive(false);
                        }
                    } else if (perlin <= waterLevel+1 && chunkHeight > perlin - 2){ // beach on low things
                        blockOB.SetBlock("sand");
                    } else if (chunkHeight >= snowPeak) {
                        blockOB.SetBlock("snow");
                    } else if (chunkHeight == perlin) {
                        blockOB.SetBlock("grass");
                    }

                    if (chunkHeight >= perlin) {
                        chunk.Expose();
                    }
                    // This runs after the surface rules, so it overrides them below ground.
                    // Random.Range(0,50) yields 0..49, which gives metal a 1 in 50 chance.
                    if (chunkHeight < ground) {
                        if (Random.Range(0, 50) == 25) {
                            blockOB.SetBlock("metal");
                        } else {
                            blockOB.SetBlock("stone");
                        }
                    }
                }
            }
        }
    }

    public static float GetPerlinValue(float x, float y) {
        // Three noise octaves are used, each offset by a different power of the seed, and the
        // third samples twice as fast at half weight. Their sum, about 0..75, divided by 2.5 gives
        // about 0..30, so heights land near 10..40.
        float perlin = Mathf.PerlinNoise(Spawner.seed + 1 * (x * size), Spawner.seed + 1 * (y * size)) * scale;
        float perlin2 = Mathf.PerlinNoise(Mathf.Pow(Spawner.seed,0.7f) + 1 * (x * size), Mathf.Pow(Spawner.seed, 0.7f) + 1 * (y * size)) * scale;
        float perlin3 = Mathf.PerlinNoise(Mathf.Pow(Spawner.seed, 0.5f) + 2 * (x * size), Mathf.Pow(Spawner.seed, 0.5f) + 2 * (y * size)) * scale * 0.5f;
        float tempHeight = (perlin + perlin3 + perlin2) / 2.5f;

        return tempHeight + ground;
    }
}
