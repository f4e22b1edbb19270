/*
 * Tests of the map rules, each on a small map built by a helper and checked through its results.
 * MakeMap puts one geometry tile on every node, either a solid wall or a floor, and makes the map
 * current so that calls taking no map argument read it. Walk drains a Path point by point and
 * asserts that each point is adjacent to the one before. The constructor resets the engine and
 * clears the current map before each test, so no test sees another's map. Prefabs writes prefab
 * text under the test folder and points the resources path there; Save renders a map's save text
 * into memory so round trips can be compared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Path = Elvavel.Path;
using System.Text;
using Elvavel;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules of the map: path search, digging, weighted rolls, map object save lines, and the
/// walkability and light of a node.
/// </summary>
public class MapRulesTests : TestFolder
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this reset runs before each one.
    /// </summary>
    public MapRulesTests()
    {
        Engine.Reset();
        Framework.map = null;
    }

    /// <summary>
    /// A map of floor tiles, with solid walls where wall[x, y] is true, made current.
    /// </summary>
    static Map MakeMap(bool[,] wall)
    {
        Map map = new GameObject("Test Map").AddComponent<Map>();
        // Width comes from the array's first dimension and height from its second, so wall is
        // indexed [x, y].
        map.Initialize(wall.GetLength(0), wall.GetLength(1), false, 0, Color.gray, Color.black);
        for (int x = 0; x < map.width; x++)
            for (int y = 0; y < map.height; y++)
                map.RegisterMapObject(MakeTile(wall[x, y] ? "Wall" : "Floor", MapObject.ObjectType.Geometry, wall[x, y]), x, y);
        // The map is made current before it is returned, because the tests call searches such as
        // PathFindSystem.FindPath, which take no map.
        Framework.SetAsCurrentMap(map);
        return map;
    }

    // Prefabs (their path under Resources, and their text) written in the test's folder, which becomes
    // the Resources folder.
    void Prefabs(params (string path, string text)[] prefabs)
    {
        foreach (var prefab in prefabs)
        {
            // A prefab path such as "Tiles/Floor" contains a folder, so the directory is created
            // before the file; the file name gets the ".prefab" extension.
            string file = System.IO.Path.Combine(folder, prefab.path + ".prefab");
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            File.WriteAllText(file, prefab.text);
        }
        // The resources path is the folder itself, so "Tiles/Floor" resolves to
        // folder/Tiles/Floor.prefab.
        Engine.ResourcesPath = folder;
    }

    static MapObject MakeTile(string name, MapObject.ObjectType type, bool solid)
    {
        GameObject go = new GameObject(name);
        // The SpriteRenderer is added first so that spriteRendererRef can hold it; the lighting
        // test reads the node colour from this renderer.
        go.AddComponent<SpriteRenderer>();
        MapObject tile = go.AddComponent<MapObject>();
        tile.objectType = type;
        tile.isSolid = solid;
        tile.blocksVision = solid;
        tile.spriteRendererRef = new[] { go.GetComponent<SpriteRenderer>() };
        return tile;
    }

    /// <summary>
    /// Walks the path and checks that each step goes to a neighbouring node.
    /// </summary>
    static List<Vector2> Walk(Path path, Vector2 start, bool diagonal)
    {
        List<Vector2> steps = new List<Vector2>();
        Vector2 last = start;
        // Each GetNextPoint consumes one point, so the loop ends once the remaining distance
        // reaches 0.
        while (path.GetDistance() > 0)
        {
            Vector2 next = path.GetNextPoint();
            float dx = Math.Abs(next.x - last.x), dy = Math.Abs(next.y - last.y);
            // With diagonal moves, a step is adjacent when the larger of |dx| and |dy| is 1, so
            // (1,1) to (2,2) passes. Without them, exactly one axis changes by 1.
            Assert.True(diagonal ? Math.Max(dx, dy) == 1 : dx + dy == 1, "step " + last + " -> " + next);
            steps.Add(next);
            last = next;
        }
        return steps;
    }

    [Fact]
    public void PathSearchGoesAroundWallsAndFindsNoneWhenTheyCloseTheWay()
    {
        // A wall across x = 2, open only at the top.
        bool[,] wall = new bool[5, 5];
        // The wall covers only y = 0 to 3, so (2,4) is the single gap on the 5x5 grid.
        for (int y = 0; y < 4; y++) wall[2, y] = true;
        Map map = MakeMap(wall);

        Path path = PathFindSystem.FindPath(new Vector2(0, 0), new Vector2(4, 0), false);
        Assert.True(path.isGoalWalkable);
        // The steps are checked with diagonal moves allowed, because this search was called with
        // false as its third argument.
        List<Vector2> steps = Walk(path, new Vector2(0, 0), true);
        Assert.Equal(new Vector2(4, 0), steps[steps.Count - 1]);
        // Every way past x = 2 runs through (2,4), so the route must contain it.
        Assert.Contains(new Vector2(2, 4), steps);
        foreach (Vector2 step in steps)
            Assert.True(map.IsNodeWalkable((int)step.x, (int)step.y, false, false, false, true));

        // The same layout as a generator's solid grid.
        PathFindBool.InitializeGrid(wall);
        Assert.True(PathFindBool.FindPath(new Vector2(0, 0), new Vector2(4, 0)).isGoalWalkable);

        // Closing the gap leaves no way at all.
        map.RegisterMapObject(MakeTile("Wall", MapObject.ObjectType.Geometry, true), 2, 4);
        // The map and the array are both updated, because PathFindSystem reads the map's tiles and
        // PathFindBool reads the grid it is given.
        wall[2, 4] = true;
        Path none = PathFindSystem.FindPath(new Vector2(0, 0), new Vector2(4, 0), false);
        // When no route exists, the path is empty and its goal is not walkable.
        Assert.Equal(0, none.GetDistance());
        Assert.False(none.isGoalWalkable);
        PathFindBool.InitializeGrid(wall);
        Path noneBool = PathFindBool.FindPath(new Vector2(0, 0), new Vector2(4, 0));
        Assert.Equal(0, noneBool.GetDistance());
        Assert.False(noneBool.isGoalWalkable);
    }

    [Fact]
    public void PathMayEndOnABlockedGoalToBumpIntoIt()
    {
        bool[,] wall = new bool[5, 5];
        wall[2, 2] = true;
        MakeMap(wall);

        // The hero clicks a wall three nodes away: the route leads up to it and ends on it.
        Path path = PathFindSystem.FindPath(new Vector2(2, 0), new Vector2(2, 2), false);
        // From (2,0), the route is (2,1) and then the blocked goal (2,2): two points.
        // isGoalWalkable is false because the goal is the wall.
        Assert.Equal(2, path.GetDistance());
        Assert.False(path.isGoalWalkable);
        path.GetNextPoint();
        Assert.Equal(new Vector2(2, 2), path.GetNextPoint());
        Assert.Equal(0, path.GetDistance());
    }

    [Fact]
    public void DiggerCarvesAStraightCorridorInsideTheBorderAndReusesOpenGround()
    {
        // Solid rock with two open rooms.
        bool[,] rock = new bool[14, 8];
        for (int x = 0; x < 14; x++)
            for (int y = 0; y < 8; y++)
                rock[x, y] = !((x >= 1 && x <= 3 && y >= 1 && y <= 3) || (x >= 10 && x <= 12 && y >= 4 && y <= 6));
        Vector2 from = new Vector2(2, 2), to = new Vector2(11, 5);

        PathFindBool.InitializeGrid(rock);
        // Only rock lies between the rooms, so the plain search finds nothing.
        Assert.False(PathFindBool.FindPath(from, to).isGoalWalkable);

        PathFindDungeonDigger.InitializeGrid(rock);
        Path path = PathFindDungeonDigger.FindPath(from, to);
        int dug = 0;
        // The digger's steps are walked with diagonal moves off, so every corridor step moves
        // along one axis.
        foreach (Vector2 p in Walk(path, from, false))
        {
            // On a 14x8 grid the border is x = 0 or 13 and y = 0 or 7, so every dug point must lie
            // strictly inside it.
            Assert.True(p.x > 0 && p.y > 0 && p.x < 13 && p.y < 7, "dug the border at " + p);
            // Only cells that were rock are counted, and each point is then cleared, so the grid
            // matches the dug corridor.
            if (rock[(int)p.x, (int)p.y]) dug++;
            rock[(int)p.x, (int)p.y] = false;
        }
        Assert.True(dug > 0);

        PathFindBool.InitializeGrid(rock);
        // Once the corridor is cleared, the plain search connects the rooms.
        Assert.True(PathFindBool.FindPath(from, to).isGoalWalkable);

        // The next corridor between the same rooms follows the one already dug.
        PathFindDungeonDigger.InitializeGrid(rock);
        // The search runs back from the second room on the updated grid. Every point on it must
        // already be open, which shows the digger follows open ground instead of cutting new rock.
        foreach (Vector2 p in Walk(PathFindDungeonDigger.FindPath(to, from), to, false))
            Assert.False(rock[(int)p.x, (int)p.y], "dug again at " + p);
    }

    [Fact]
    public void ChanceRollPicksByWeightAndReturnsNoneWhenThereIsNothingToPick()
    {
        // A fixed seed makes the 4000 rolls repeatable.
        UnityEngine.Random.InitState(7);
        ChanceRoll roll = new ChanceRoll(false);
        // Roll returns the index of the weight it picks. Index 0 has weight 0 and is never picked.
        // Index 1 should come up about three times as often as index 2 (30 to 10), roughly 3000
        // against 1000 rolls. The range 2.6 to 3.4 allows for sampling noise.
        roll.Add(0f);
        roll.Add(30f);
        roll.Add(10f);
        int[] counts = new int[3];
        for (int i = 0; i < 4000; i++)
            counts[roll.Roll()]++;
        Assert.Equal(0, counts[0]);
        double ratio = counts[1] / (double)counts[2];
        Assert.InRange(ratio, 2.6, 3.4);

        // A roll with no entries and a roll whose weights are all 0 both return -1.
        Assert.Equal(-1, new ChanceRoll().Roll());
        ChanceRoll zeros = new ChanceRoll(false);
        zeros.Add(0f);
        zeros.Add(0f);
        Assert.Equal(-1, zeros.Roll());
    }

    [Fact]
    public void MapObjectsReadBackFromTheirSaveLines()
    {
        // The template's slots are {0} name, {1} objectType, {2} isSolid and {3} any extra
        // components after the MapObject. Doubled braces are literal braces in string.Format.
        string tile = "{{\"name\": \"{0}\", \"components\": [{{\"type\": \"UnityEngine.SpriteRenderer\"}}, " +
            "{{\"type\": \"Elvavel.MapObject\", \"fields\": {{\"objectType\": \"{1}\", \"isSolid\": {2}, \"spriteRendererRef\": [\".\"]}}}}{3}]}}";
        Prefabs(("Tiles/Floor", string.Format(tile, "Floor", "Geometry", "false", "")),
            ("Tiles/Tombstone", string.Format(tile, "Tombstone", "Miscellaneous", "true", "")),
            ("General Objects/Stairs", string.Format(tile, "Stairs", "GeneralObject", "false", ", {\"type\": \"Elvavel.GeneralObject\"}")));
        Map map = Framework.CreateMap("Crypt");
        map.Initialize(3, 2, false, 0, Color.gray, Color.black);
        for (int x = 0; x < 3; x++)
            for (int y = 0; y < 2; y++)
                Framework.CreateMapObject(MapObject.ObjectType.Geometry, "Floor", x, y, map);
        MapObject tomb = Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, "Tombstone", 1, 0, map);
        // These values are set so that the save and load have non-default-looking data to carry.
        tomb.ID = 7;
        tomb.emitsLight = true;
        tomb.lightRadius = 2.5f;
        GeneralObject stairs = Framework.CreateMapObject<GeneralObject>(MapObject.ObjectType.GeneralObject, "Stairs", 2, 1, map);
        stairs.teleport_mapLoadOption = GeneralObject.Teleport_MapLoadOption.Explicit;
        stairs.teleport_loadMapID = 4;
        map.GetNodeAt(0, 1).previouslyLit = true;

        string tombLine = tomb.Serialize(Framework.LoadStyle.PersistentPath);
        string part1, part2;
        int lineX, lineY;
        // The tomb's line splits into the tag "mis", the prefab name and its node (1,0).
        Map.ParseTextLine(tombLine, out part1, out part2, out lineX, out lineY);
        Assert.Equal("mis", part1);
        Assert.Equal("Tombstone", part2);
        Assert.Equal(1, lineX);
        Assert.Equal(0, lineY);

        string saved = Save(map);
        Map loaded = new GameObject().AddComponent<Map>();
        // A fresh Map is filled only from the saved text, so everything checked below must have
        // come through the file.
        loaded.LoadFromText(new StringReader(saved));

        Assert.Equal("Crypt", loaded.name);
        MapObject loadedTomb = loaded.GetNodeAt(1, 0).miscellaneous;
        Assert.Equal("Tombstone", loadedTomb.name);
        Assert.Equal(7, loadedTomb.ID);
        Assert.True(loadedTomb.isSolid);
        Assert.True(loadedTomb.emitsLight);
        Assert.Equal(2.5f, loadedTomb.lightRadius);
        // Serializing the loaded tomb again gives exactly the line it was loaded from.
        Assert.Equal(tombLine, loadedTomb.Serialize(Framework.LoadStyle.PersistentPath));
        Assert.True(loaded.GetNodeAt(0, 1).previouslyLit);
        // Only node (0,1) was marked as lit, so (0,0) must load as unlit.
        Assert.False(loaded.GetNodeAt(0, 0).previouslyLit);
        Assert.Equal(4, loaded.GetNodeAt(2, 1).generalObj.teleport_loadMapID);
        Assert.Equal(GeneralObject.Teleport_MapLoadOption.Explicit, loaded.GetNodeAt(2, 1).generalObj.teleport_mapLoadOption);
        // Saving the loaded map reproduces the first save text exactly.
        Assert.Equal(saved, Save(loaded));
    }

    [Fact]
    public void CreatedMapObjectStartsItsScriptsOnceItIsPlaced()
    {
        // The Statue prefab has no renderer and a script list naming "YourScript".
        Prefabs(("Tiles/Statue", "{\"name\": \"Statue\", \"components\": [{\"type\": \"Elvavel.MapObject\", \"fields\": " +
            "{\"objectType\": \"Miscellaneous\", \"scriptObject\": {\"scriptList\": [\"YourScript\"]}}}]}"));
        StringWriter log = new StringWriter();
        // The log is captured so the scripts' messages can be counted.
        Engine.LogWriter = log;
        // A 2x1 floor map is made current, because the CreateMapObject calls below pass no map.
        MakeMap(new bool[2, 1]);
        MapObject first = Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, "Statue", 0, 0);
        MapObject second = Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, "Statue", 1, 0);
        // Scripts are not initialised at creation; they start during the engine steps that follow.
        Assert.False(first.scriptObject.Initialized);

        Engine.Step(0.02f);
        Engine.Step(0.02f);

        Assert.True(first.scriptObject.Initialized && second.scriptObject.Initialized);
        // Splitting on the message gives one more piece than there are matches, so 3 pieces means
        // the two statues logged it once each.
        Assert.Equal(2, log.ToString().Split("I got created, yay!").Length - 1);
        Assert.Empty(Engine.Exceptions);
    }

    static string Save(Map map)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            // The writer leaves the stream open, and disposing it flushes the text before ToArray.
            // UTF-8 without a byte-order mark keeps the returned string free of a leading marker,
            // so two saves compare equal.
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
                map.SaveToText(Framework.LoadStyle.PersistentPath, writer);
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    [Fact]
    public void NodeIsWalkableOnlyWhenOpenAndLitUnlessTheCallerIgnoresIt()
    {
        // The x = 2 node is the only wall on this 4x1 map.
        Map map = MakeMap(new bool[4, 1] { { false }, { false }, { true }, { false } });

        // Before any light reaches it, a floor node can only be entered by ignoring that.
        Assert.False(map.IsNodeWalkable(0, 0));
        Assert.True(map.IsNodeWalkable(0, 0, false, false, false, true));

        // Sunlight plus UpdateLights lights every open node. After that, (0,0) is walkable, the
        // wall is not, and (4,0) is not either, since it lies past the width of 4.
        map.providesSunLight = true;
        map.UpdateLights();
        Assert.True(map.IsNodeWalkable(0, 0));
        Assert.False(map.IsNodeWalkable(2, 0));
        Assert.False(map.IsNodeWalkable(4, 0));

        // A solid object on the node blocks it unless the caller ignores that kind of object.
        map.RegisterMapObject(MakeTile("Barrel", MapObject.ObjectType.Miscellaneous, true), 1, 0);
        Assert.False(map.IsNodeWalkable(1, 0));
        // The flag in the second position lets the caller pass the solid miscellaneous barrel.
        Assert.True(map.IsNodeWalkable(1, 0, false, true));
        MapObject stairs = MakeTile("Stairs", MapObject.ObjectType.GeneralObject, true);
        // GetMapObject returns the MapObject on the same GameObject, which is registered like any
        // tile.
        map.RegisterMapObject(stairs.gameObject.AddComponent<GeneralObject>().GetMapObject(), 3, 0);
        Assert.False(map.IsNodeWalkable(3, 0));
        // For a solid general object, the flag in the third position is the one that lets it
        // through.
        Assert.True(map.IsNodeWalkable(3, 0, false, false, true));
    }

    [Fact]
    public void LightMarksNodesAndTheExploredOnesStayKnown()
    {
        Map map = MakeMap(new bool[3, 1] { { false }, { true }, { false } });
        map.ambientColor = Color.gray;
        map.unknownColor = Color.black;
        MapNode lit = map.GetNodeAt(0, 0), wall = map.GetNodeAt(1, 0), unknown = map.GetNodeAt(2, 0);

        Assert.True(lit.CanBeVisible());
        // The wall tile blocks vision, so its node can never be visible.
        Assert.False(wall.CanBeVisible());

        lit.MarkAsVisible(0, Color.white, 1f);
        lit.MarkAsVisible(1, Color.red, 0.5f);
        // After marks with white at 1f and red at 0.5f, the applied colour is white.
        lit.ApplyColor();
        unknown.ApplyColor();
        Assert.Equal(Color.white, lit.geometry.spriteRendererRef[0].color);
        // A node never lit is drawn in the map's unknownColor, black here.
        Assert.Equal(Color.black, unknown.geometry.spriteRendererRef[0].color);
        Assert.True(lit.IsWalkable());

        // Once the light has gone the node is drawn as explored, and can't be walked blindly.
        lit.MarkAsNonVisible();
        lit.ApplyColor();
        // MarkAsNonVisible leaves previouslyLit set. The node is then drawn in ambientColor (gray,
        // set above) and is no longer walkable.
        Assert.True(lit.previouslyLit);
        Assert.False(unknown.previouslyLit);
        Assert.Equal(Color.gray, lit.geometry.spriteRendererRef[0].color);
        Assert.False(lit.IsWalkable());
    }
}
