/*
 * Builds 4 by 10 by 4 chunk worlds with Program.StartScene and checks the saved seed and reload,
 * terrain layers against ChunkBlocks' Perlin heights, and a structure landing across chunk
 * borders. Load writes the given seed to worldInfo.chicken in a fresh temporary folder and turns
 * OverwriteMode off before building.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One class: the scripts keep their world in static fields.
public class WorldTests {
    static Spawner Load(int seed) {
        Overlord.saveDirectory = Directory.CreateTempSubdirectory().FullName;
        Overlord.OverwriteMode = false;
        File.WriteAllText(Overlord.saveDirectory + "/worldInfo.chicken", seed.ToString());
        return Program.StartScene(4, 10, 4);
    }

    [Fact]
    public void NewWorldSavesItsSeedAndLoadsTheSameAgain() {
        Overlord.saveDirectory = Directory.CreateTempSubdirectory().FullName;
        Overlord.OverwriteMode = true;
        string map = Program.Map(Program.StartScene(4, 10, 4));
        int seed = Spawner.seed;

        Assert.Equal(seed.ToString(), File.ReadAllText(Overlord.saveDirectory + "/worldInfo.chicken"));
        Assert.True(Spawner.finishedLoading);
        Assert.False(Spawner.loadingText.gameObject.activeSelf);

        // With overwrite off, the second build must give the same map and seed as the first.
        Overlord.OverwriteMode = false;
        Assert.Equal(map, Program.Map(Program.StartScene(4, 10, 4)));
        Assert.Equal(seed, Spawner.seed);
    }

    [Fact]
    public void TerrainFollowsThePerlinHeights() {
        Spawner world = Load(5950);
        for (int x = 0; x < 20; x++) {
            for (int z = 0; z < 20; z++) {
                int ground = (int)ChunkBlocks.GetPerlinValue(x, z);
                Block top = world.GetBlock(x, ground, z);
                // Top block: sand up to one above water level, snow from the snow peak up, grass
                // between.
                Assert.Equal(ground <= ChunkBlocks.waterLevel + 1 ? "sand" : ground >= ChunkBlocks.snowPeak ? "snow" : "grass", top.typeName);
                Assert.True(top.gameObject.activeSelf && top.getChunk().gameObject.activeSelf);
                // Below y 10 only stone or metal; above ground up to water level, water; higher,
                // only air, wood or leaves.
                for (int y = 5; y < 50; y++) {
                    Block b = world.GetBlock(x, y, z);
                    if (y < 10) {
                        Assert.Contains(b.typeName, new[] { "stone", "metal" });
                    } else if (y > ground && y <= ChunkBlocks.waterLevel) {
                        Assert.Equal("water4", b.typeName);
                    } else if (y > ground) {
                        Assert.True(!b.gameObject.activeSelf || b.typeName is "wood" or "leaves");
                    }
                }
            }
        }
        Assert.False(world.GetChunk(0, 9, 0).gameObject.activeSelf);
    }

    [Fact]
    public void StructuresLandTurnedAndMovedAcrossChunks() {
        Spawner world = Load(5950);
        Assert.Null(StructureManager.GetStructure("rock"));
        Assert.Contains('l', Program.Map(world));

        BlockChange structure = new BlockChange();
        structure.positions.Add(new Vector3(0, 1, 4));
        structure.types.Add("leaves");
        // (0, 1, 4) turned once is (4, 1, 4), plus (3, 4, 0) is (7, 5, 4), expected in chunk (1,
        // 2, 0) at (2, 0, 4): one chunk on in x, one index lower in y.
        world.GetChunk(0, 3, 0).ApplyAlternateChanges(structure, new Vector3(3, 4, 0), 1);
        world.GetChunk(1, 2, 0).ApplyChanges();

        Block b = world.GetChunk(1, 2, 0).GetBlock(2, 0, 4);
        Assert.Equal("leaves", b.typeName);
        Assert.True(b.gameObject.activeSelf);
    }
}
