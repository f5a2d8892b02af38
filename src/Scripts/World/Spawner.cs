/*
 * Generates the world as a grid of chunks spread over several frames. Start allocates the flat
 * chunk array and starts a coroutine. That coroutine picks or loads the seed, instantiates and
 * initialises each chunk, then places trees and applies pending chunk changes before starting the
 * loading panel. The static instance and finishedLoading let other code reach the world and tell
 * when generation is done.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class Spawner : MonoBehaviour {

    [SerializeField] GameObject chunk;

    public static int width = 5;
    public static int height = 5;
    public static int length = 5;

    public static int seed = 314;
    public int chunksX;
    public int chunksY;
    public int chunksZ;
    [SerializeField] int atmosphereLayers;

    Chunk[] world;
    public static Spawner instance;

    public Miner PlayerMinerComponent;

    public static TMP_Text loadingText;
    [SerializeField] LoadingPanel loader;

    public static bool finishedLoading;

    private string savePath;

    private void Start() {
        finishedLoading = false;
        instance = this;
        world = new Chunk[chunksX * chunksY * chunksZ];
        PlayerMinerComponent.Start();
        savePath = Overlord.saveDirectory + "/worldInfo.chicken";
        CreateChunks();
    }

    private void CreateChunks() {
        StartCoroutine(GenerateWorld());                
    }

    public Chunk GetChunk(int x, int y, int z) {
        // Flat index with x varying fastest, then y, then z; the array holds
        // chunksX*chunksY*chunksZ entries.
        return world[x + chunksX * y + chunksY * chunksX * z];
    }

    public void setChunk(Chunk c, int x, int y, int z) {
        world[x + chunksX * y + chunksY * chunksX * z] = c;
    }

    public Block GetBlock(int x, int y, int z) {
        // Takes world block coordinates. Chunks are stacked downward, so the vertical chunk index
        // comes from chunksY minus y/height. For example, x = 12 with width 5 gives chunk 2, local
        // 2.
        Chunk c = GetChunk(x / width, chunksY - y / height, z / length);
        int x1 = x % width;
        int y1 = y % height;
        int z1 = z % length;
        return c.GetBlock(x1, y1, z1);
    }

    private IEnumerator GenerateWorld() {
        // Create world
        if (Overlord.OverwriteMode) {
            Random.InitState((int)(Time.deltaTime * Time.time * Random.Range(0, 10000)));
            seed = Random.Range(100, 100000);
            // Storing the seed lets a later run outside overwrite mode rebuild the same terrain.
            System.IO.File.WriteAllText(savePath, seed.ToString());
        } else {
            seed = int.Parse(System.IO.File.ReadAllText(savePath));
        }

        // Seeds UnityEngine.Random so that the draws which follow depend on the world seed.
        Random.InitState(seed);

        for (int x = 0; x < chunksX; x++)
        {
            for (int z = 0; z < chunksZ; z++)
            {
                for (int y = 0; y < chunksY; y++)
                {
                    // Chunk layer y sits y*height below layer 0, so a higher y is deeper.
                    Vector3 currentPos = new Vector3(x * width, -y * height, z * length);
                    Chunk newChunk = Instantiate(chunk, currentPos, Quaternion.identity).GetComponent<Chunk>();
                    if (y < atmosphereLayers) { newChunk.emptyStart = true; }
                    newChunk.SetIdentifier("Chunk." + x + "." + z + "." + y);
                    newChunk.SetLocation(new Vector3(x, y, z));
                    newChunk.Initialize();
                    setChunk(newChunk, x, y, z);
                    newChunk.SetSpawner(this);
                    if (y == atmosphereLayers) {
                        newChunk.Expose();
                    }

                    if (loadingText != null) {
                        loadingText.text = "Loading . . . " + ((int)(100f * (x * chunksY * chunksZ + z * chunksY + y) / (chunksX * chunksY * chunksZ))) + "%\n" + (x * chunksY * chunksZ + z * chunksY + y) + " chunks loaded out of 2800";
                    }
                    
                } 
                // Yields once per vertical column of chunks to spread the work across frames.
                yield return null;
            }
        }
        // TreeSpawner reads chunk counts and blocks through this reference, so it must be set
        // before Do runs.
        TreeSpawner.world = this;
        TreeSpawner.Do();


        foreach (Chunk c in world) {
            c.ApplyChanges();
        }
        loader.Begin();
        finishedLoading = true; 
        // Reseeds from frame timing so that later randomness no longer follows the world seed.
        Random.InitState((int)(Time.deltaTime * 12838));
    }
}
