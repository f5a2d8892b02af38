// Does Unity's part for the world scene: builds it, sends Awake and Start, and shows the world from above.
using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Program {
    public static void Main(string[] args) {
        // Expects two arguments: "new" as the first turns on OverwriteMode, and the second names
        // the save folder, which CreateDirectory makes if absent and leaves alone if it exists.
        Overlord.OverwriteMode = args[0] == "new";
        Overlord.saveDirectory = args[1];
        Directory.CreateDirectory(args[1]);
        // With these counts Map prints 14*5 = 70 rows of 20*5 = 100 characters.
        Spawner world = StartScene(20, 10, 14);
        Console.WriteLine(Spawner.loadingText.text);
        Console.WriteLine("Seed: " + Spawner.seed);
        Console.Write(Map(world));
    }

    public static Spawner StartScene(int chunksX, int chunksY, int chunksZ) {
        // The cube and chunk objects are only templates handed to components by reflection; they
        // stay out of the scene array, so they never get Awake or Start.
        GameObject cube = new GameObject("Cube");
        cube.AddComponent<Block>();
        GameObject chunk = new GameObject("Chunk");
        chunk.AddComponent<Chunk>();
        Set(chunk.AddComponent<ChunkBlocks>(), "cube", cube);

        GameObject manager = new GameObject("StructureManager");
        // Every file in src/Structures beside the build output becomes a TextAsset named after its
        // file without the extension; a missing folder makes GetFiles throw.
        string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "src", "Structures"));
        TextAsset[] structures = new TextAsset[files.Length];
        for (int i = 0; i < files.Length; i++) {
            structures[i] = new TextAsset(File.ReadAllText(files[i]));
            structures[i].name = Path.GetFileNameWithoutExtension(files[i]);
        }
        Set(manager.AddComponent<StructureManager>(), "structures", structures);

        GameObject panel = new GameObject("LoadingPanel");
        Set(panel.AddComponent<LoadingPanel>(), "text", panel.AddComponent<TMP_Text>());

        GameObject player = new GameObject("Player");
        GameObject worldObject = new GameObject("World");
        Spawner world = worldObject.AddComponent<Spawner>();
        world.chunksX = chunksX;
        world.chunksY = chunksY;
        world.chunksZ = chunksZ;
        world.PlayerMinerComponent = player.AddComponent<Miner>();
        Set(world, "atmosphereLayers", 1);
        Set(world, "chunk", chunk);
        Set(world, "loader", panel.GetComponent<LoadingPanel>());

        // All Awakes run before any Start, each pass in array order, so LoadingPanel has set
        // Spawner.loadingText before any Start runs.
        GameObject[] scene = { manager, panel, player, worldObject };
        foreach (GameObject o in scene) {
            o.SendMessage("Awake");
        }
        foreach (GameObject o in scene) {
            o.SendMessage("Start");
        }
        return world;
    }

    // One character a column, from the highest shown block.
    public static string Map(Spawner world) {
        string map = "";
        for (int z = 0; z < world.chunksZ * 5; z++) {
            for (int x = 0; x < world.chunksX * 5; x++) {
                int y = world.chunksY * 5 - 1;
                while (!world.GetBlock(x, y, z).gameObject.activeSelf) {
                    y--;
                }
                string type = world.GetBlock(x, y, z).typeName;
                // Water shows as '~', snow as '^', and any other type by its first letter, so
                // "grass" gives 'g'.
                map += type == "water4" ? '~' : type == "snow" ? '^' : type[0];
            }
            map += "\n";
        }
        return map;
    }

    /// <summary>
    /// Only non-public instance fields are found; a public or misspelt name makes GetField return
    /// null and the call throw.
    /// </summary>
    static void Set(object component, string field, object value) {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }
}
