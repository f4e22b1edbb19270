using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elvavel;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The map editor's jobs, through the Player's editor scene and typed commands: a new map, a saved
/// map opened again, a cave and a dungeon, a tile's description, a save that loads back as a level,
/// and a patch cut from the map.
/// </summary>
public class MapEditorTests : GameSession
{
    /// <summary>
    /// Starts the Player as `--editor args`, then lets the editor's first frame make or open the map.
    /// </summary>
    void Editor(params string[] args)
    {
        commands.Start(EditorScene.FirstScene(new[] { "--editor" }.Concat(args).ToArray(), Scenes.First));
        Run("frames 1");
    }

    static string TileAt(int x, int y) => Framework.map.GetNodeAt(x, y).geometry.name;

    static string SlotFile(string name) => Application.persistentDataPath + "/Slot" + Main.SlotChoice + "/" + name + ".txt";

    [Fact]
    public void NewMapIsFilledWithTheDefaultTile()
    {
        Editor("Field", "8", "5");

        Assert.Equal(Framework.Task.MapEditor, Framework.instance.task);
        Assert.Equal("Field", Framework.map.name);
        Assert.Equal(8, Framework.map.width);
        Assert.Equal(5, Framework.map.height);
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 5; y++)
                Assert.Equal("Floor", TileAt(x, y));
        // The camera looks at the middle of the map.
        Assert.Equal(new Vector2(4, 2), (Vector2)Camera.main.transform.position);
    }

    [Fact]
    public void CaveFillsEveryCellWithWallOrFloor()
    {
        Editor("Cave", "30", "20");

        Run("call ME_CaveGenerator.Generate");

        var tiles = Enumerable.Range(0, 30).SelectMany(x => Enumerable.Range(0, 20).Select(y => TileAt(x, y))).ToList();
        Assert.All(tiles, t => Assert.Contains(t, new[] { "Wall", "Floor" }));
        Assert.Contains("Wall", tiles);
        Assert.Contains("Floor", tiles);
        // The default tiles that were there are gone.
        Assert.Equal(30 * 20, UnityEngine.Object.FindObjectsOfType<MapObject>().Length);
    }

    [Fact]
    public void DungeonDigsConnectedRoomsInsideAClosedWall()
    {
        Editor("Dungeon", "30", "20");

        Run("call ME_DungeonGenerator.Generate");

        var floors = new HashSet<(int, int)>();
        for (int x = 0; x < 30; x++)
            for (int y = 0; y < 20; y++)
            {
                bool border = x == 0 || y == 0 || x == 29 || y == 19;
                if (border) Assert.Equal("Wall", TileAt(x, y));
                else if (TileAt(x, y) == "Floor") floors.Add((x, y));
            }
        Assert.NotEmpty(floors);
        // Every floor cell can be reached from any other one.
        var seen = new HashSet<(int, int)> { floors.First() };
        var todo = new Stack<(int, int)>(seen);
        while (todo.Count > 0)
        {
            var (x, y) = todo.Pop();
            foreach (var n in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
                if (floors.Contains(n) && seen.Add(n)) todo.Push(n);
        }
        Assert.Equal(floors.Count, seen.Count);
    }

    [Fact]
    public void ClickOnATileDescribesIt()
    {
        Editor("Field", "8", "5");

        // The camera looks at the middle of the map: the middle of the screen is cell (4, 2).
        Run("mouse " + Screen.width / 2 + " " + Screen.height / 2);
        string shown = Run("click") + Run("show");

        Assert.Contains("TileName: Floor", shown);
        Assert.Contains("TilePosition: (4,2)", shown);
        Assert.Contains("TileName: Wall", Run("call ME_CaveGenerator.Generate") + Run("call ManualMapGenerator.DescribeTile 0 0") + Run("show"));
    }

    [Fact]
    public void SavedMapLoadsBackAsAGameLevel()
    {
        Editor("Hall", "12", "9");
        Run("call ME_CaveGenerator.Generate");
        string[,] made = new string[12, 9];
        for (int x = 0; x < 12; x++)
            for (int y = 0; y < 9; y++)
                made[x, y] = TileAt(x, y);

        Run("call ManualMapGenerator.SaveMap");

        string[] file = File.ReadAllLines(SlotFile("Hall"));
        Assert.Equal(new[] { "Hall", "12", "9" }, file.Take(3));
        Assert.Equal(12 * 9, file.Count(l => l.StartsWith("geo(")));

        // A new run reads it as a MapStorer reads a game level.
        Editor("Hall");
        Assert.Equal("Hall", Framework.map.name);
        for (int x = 0; x < 12; x++)
            for (int y = 0; y < 9; y++)
                Assert.Equal(made[x, y], TileAt(x, y));
    }

    [Fact]
    public void PatchCopiesTheCellsOfARange()
    {
        Editor("Field", "8", "5");

        Run("call ManualMapGenerator.CreateMapPatch Hut 2 4 1 2");

        MapPatch patch = UnityEngine.Object.FindObjectsOfType<MapPatch>().Single();
        Assert.Equal("Hut", patch.name);
        Assert.Equal(3, patch.width);
        Assert.Equal(2, patch.height);
        Assert.Equal(6, patch.transform.childCount);
        var cells = Enumerable.Range(0, 6).Select(i => patch.transform.GetChild(i))
            .Select(t => (t.name, (int)t.localPosition.x, (int)t.localPosition.y)).ToList();
        Assert.Contains(("Floor", 0, 0), cells);
        Assert.Contains(("Floor", 2, 1), cells);
    }
}
