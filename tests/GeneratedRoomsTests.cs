using System.Collections.Generic;
using System.Linq;
using Elvavel;
using TELNODOR;
using UnityEngine;
using Xunit;

/// <summary>
/// The generated levels' hand-made rooms (map patches) and the ground of their hazard rooms, in a game
/// started from the menu and played down the stairs.
/// </summary>
public class GeneratedRoomsTests : GameSession
{
    // Down the stairs, then the level's monsters taken away, so that none stands in the way.
    void Descend()
    {
        TakeStairs(GeneralObject.TeleportType.Down);
        foreach (Actor actor in Framework.map.registeredActorsRef.Values.Where(a => !a.isTheMainActor).ToList())
            Framework.DestroyMapObject(actor.GetMapObject());
    }

    // The nodes of the current map whose special object, or general object, has the name.
    static List<Vector2> Nodes(string name)
    {
        var found = new List<Vector2>();
        for (int x = 0; x < Framework.map.width; x++)
            for (int y = 0; y < Framework.map.height; y++)
            {
                MapNode node = Framework.map.GetNodeAt(x, y);
                if (node.miscellaneous?.name == name || node.generalObj?.name == name) found.Add(new Vector2(x, y));
            }
        return found;
    }

    // The shop and the altar of the first two generated levels, a dungeon and a cave: the altar uncurses a
    // cap, the vendor buys it, and the armor pedestal sells its offer.
    [Fact]
    public void GeneratedLevelsHoldAShopAndAnAltar()
    {
        NewGame();
        foreach (string level in new[] { "Level2", "Level3" })
        {
            Descend();
            Assert.Equal(level, Framework.map.name);
            Assert.NotEmpty(Nodes("Pedestal Weapon"));
            Assert.Single(Nodes("Pedestal Jewel"));

            Item cap = Take("Cap")[0];
            cap.isCursed = true;
            Run("drag Bag1 Head");
            Vector2 altar = Nodes("Altar").Single();
            Place((int)altar.x, (int)altar.y - 1);
            Press("MoveUp");
            Run("drag Head UncurseZone");
            Assert.False(cap.isCursed);
            Run("drag Head Bag1");

            Vector2 vendor = Nodes("Vendor").Single();
            Place((int)vendor.x + 1, (int)vendor.y);
            Press("MoveLeft");
            Press("Take");
            Run("drag Bag1 SellZone");
            Run("call UIInventory.SellItemYES");
            Assert.DoesNotContain(cap, Hero.inventory.items);
            Assert.True(Hero.statistics.Gold.Current > 0f);
            Press("Menu");

            Hero.statistics.Gold.Set(5000f, 5000f);
            Vector2 armor = Nodes("Pedestal Armor").Single();
            Item offer = Framework.map.GetNodeAt((int)armor.x, (int)armor.y).GetItem();
            Place((int)armor.x, (int)armor.y - 1);
            Press("MoveUp");
            Assert.Contains(offer.Name, Run("show"));
            Run("call UIInventory.BuyItemYes");
            Assert.True(Hero.statistics.Gold.Current < 5000f);
            Assert.Equal("Pedestal Empty", Framework.map.GetNodeAt((int)armor.x, (int)armor.y).miscellaneous.name);
        }
    }

    // A level whose rooms are all flooded has water in them: the hero, on fire, wades out of it and the fire
    // goes out. Off a sewer spill he is sick; off overgrowth, every other step is stuck.
    [Fact]
    public void HazardRoomsAreCoveredAndTheirGroundActsOnTheHero()
    {
        NewGame();
        DungeonGenerator level2 = Framework.mapLoader.transform.GetChild(1).GetComponent<DungeonGenerator>();
        level2.roomHazard = new List<RoomHazard> { RoomHazard.flooded };
        level2.ChanceHazard = new List<float> { 0f, 100f };
        Descend();
        Vector2 water = Nodes("Flood").First(n => Nodes("Flood").Contains(n + Vector2.right)
            && Framework.map.IsNodeWalkable((int)n.x, (int)n.y, false, false, false, true) && Framework.map.IsNodeWalkable((int)n.x + 1, (int)n.y, false, false, false, true));
        Place((int)water.x, (int)water.y);
        Hero.isOnFire = true;
        Press("MoveRight");
        Assert.Equal(water + Vector2.right, At);
        Assert.False(Hero.isOnFire);
        Assert.Contains("Fire extinguished.", Log());

        Framework.CreateMapObject(MapObject.ObjectType.GeneralObject, "Sewer Spill", (int)At.x, (int)At.y);
        Press("MoveLeft");
        Assert.True(Hero.isCursed);

        Framework.CreateMapObject(MapObject.ObjectType.GeneralObject, "Overgrowth", (int)At.x, (int)At.y);
        Press("MoveRight");
        Assert.Equal(water, At);
        Press("MoveRight");
        Assert.Equal(water + Vector2.right, At);
    }
}
