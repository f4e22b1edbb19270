/*
 * Moves the acting actor through a teleport object on its own tile, either within the current map
 * or onto another map. CanPerform confirms that the tile holds a general object with teleport
 * behaviour. Perform hooks PerformMapLoading onto the map's turn-end delegate, so the switch
 * happens after the turn. PerformMapLoading picks the destination from the object's load option,
 * swaps maps, places the actor and saves. findClosest supplies a free tile when the actor arrives
 * by falling.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_InteractWithTeleport")]
  public class Action_InteractWithTeleport : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info = null)
    {
      GeneralObject genObj = Framework.map.GetNodeAt((int)owner.GetPosition().x, (int)owner.GetPosition().y).generalObj;

      if (!genObj)
      {
        return false;
      }

      if (genObj.GetMapObject().objectType != MapObject.ObjectType.GeneralObject)
      {
        return false;
      }

      if (genObj.behaviour != GeneralObject.Behaviour.Teleport)
      {
        return false;
      }

      // The stairs sound plays here, as soon as all three checks pass and before Perform runs.
      AudioController.Play("Stairs");

      return true;
    }

    public override void Perform(object info = null)
    {
      base.Perform(info);
      // The handler is subscribed rather than run now, and it reads the object under the owner
      // again when the turn ends.
      Framework.map.delegateOnTurnEnd += PerformMapLoading;
    }


    private void PerformMapLoading()
    {
      GeneralObject genObj = Framework.map.GetNodeAt((int)owner.GetPosition().x, (int)owner.GetPosition().y).generalObj;

      switch (genObj.teleport_mapLoadOption)
      {
        //Next

        case GeneralObject.Teleport_MapLoadOption.Next:
          // Each map-changing branch follows the same order: clear pending removals, take the
          // owner off the current map, load the new map (LoadMap returns the old one), save and
          // destroy the old map, then register the owner at the spawn tile.
          Framework.map.actorsToRemove.Clear();
          Framework.RemoveMapObject(owner.GetMapObject());

          Map oldmap2 = Framework.LoadMap(0); 

          // A randomized spawn is resolved once. The map's start position is copied into the spawn
          // point and the flag is cleared, so later uses of this teleporter land on that same
          // tile.
          if (genObj.teleport_randomizeSpawnPosition)
          {
            genObj.teleport_randomizeSpawnPosition = false;
            genObj.teleport_spawnPosition = Framework.NewMapStartPos;
          }

          Framework.SaveMap(oldmap2);

          Framework.DestroyMap(oldmap2);

          Framework.RegisterMapObject(owner.GetMapObject(), (int)genObj.teleport_spawnPosition.x, (int)genObj.teleport_spawnPosition.y);
          SaveGame.Slot(Main.SlotChoice);
          SaveGame.PlayerPref();
          ELVAVEL_UI.instance.CheckLevel();
          // Invoke calls WaitandSave by name after one second, which delays the full game save and
          // the map redraw.
          Invoke("WaitandSave", 1.0f);

          break;


        //Previous
        case GeneralObject.Teleport_MapLoadOption.Previous:
          Framework.map.actorsToRemove.Clear();
          Framework.RemoveMapObject(owner.GetMapObject());

          Map oldmap = Framework.LoadMap(MapLoader.instance.previousMapID);

          if (genObj.teleport_randomizeSpawnPosition)
          {
            genObj.teleport_randomizeSpawnPosition = false;
            genObj.teleport_spawnPosition = Framework.NewMapStartPos;
          }

          Framework.SaveMap(oldmap);

          Framework.DestroyMap(oldmap);

          Framework.RegisterMapObject(owner.GetMapObject(), (int)genObj.teleport_spawnPosition.x, (int)genObj.teleport_spawnPosition.y);
          SaveGame.Slot(Main.SlotChoice);
          SaveGame.PlayerPref();
          // This branch saves the game at once instead of through the delayed WaitandSave.
          Framework.SaveGame();
          ELVAVEL_UI.instance.CheckLevel();
          
          break;



        case GeneralObject.Teleport_MapLoadOption.Explicit:
          Framework.map.actorsToRemove.Clear();
          Framework.RemoveMapObject(owner.GetMapObject());

          Map oldmap3 = Framework.LoadMap(genObj.teleport_loadMapID);

          if (genObj.teleport_randomizeSpawnPosition)
          {
            genObj.teleport_randomizeSpawnPosition = false;
            genObj.teleport_spawnPosition = Framework.NewMapStartPos;
          }

          Framework.SaveMap(oldmap3);

          Framework.DestroyMap(oldmap3);

          //Normal trigger
          if (!Main.falling)
          {
            Framework.RegisterMapObject(owner.GetMapObject(), (int)genObj.teleport_spawnPosition.x, (int)genObj.teleport_spawnPosition.y);
          }
          else //falling into a hole
          {
            // When falling, the landing spot comes from findClosest near Main.FallingTo instead of
            // the teleporter's spawn point, and the falling flag is reset.
            Vector2 newpos = findClosest(Main.FallingTo);
            Framework.RegisterMapObject(owner.GetMapObject(), (int)newpos.x, (int)newpos.y);
            Main.falling = false;
          }

          SaveGame.Slot(Main.SlotChoice);
          SaveGame.PlayerPref();
          ELVAVEL_UI.instance.CheckLevel();
          Invoke("WaitandSave", 1.0f);

          break;


        case GeneralObject.Teleport_MapLoadOption.Same:
          Framework.RemoveMapObject(owner.GetMapObject());
          Framework.RegisterMapObject(owner.GetMapObject(), (int)genObj.teleport_spawnPosition.x, (int)genObj.teleport_spawnPosition.y);

          break;

        case GeneralObject.Teleport_MapLoadOption.Inactive:
          ELVAVEL_UI.instance.messageBox.AddEntry("<color=yellow>This teleporter is inactive.<color=white>");
          break;
      }
    }

    void WaitandSave()
    {
      Framework.SaveGame();
      if (Main.MapOn)
      {
        ELVAVEL_UI.instance.DrawMap();
      }
    }


    /// <summary>
    /// Returns a non-solid tile near totest. It first searches widening rings around the point,
    /// then scans the whole map, and returns Vector2.zero if neither search finds one.
    /// </summary>
    Vector2 findClosest(Vector2 totest)
    {
      //if it's off-screen, set it to last position
      if (Framework.map.width < totest.x)
      {
        // Coordinates beyond the map edge are pulled to the last index; for example, x 70 on a map
        // 50 wide becomes 49.
        totest.x = Framework.map.width - 1;
      }
      if (Framework.map.height < totest.y)
      {
        totest.y = Framework.map.height - 1;
      }

      List<Vector2> block = new List<Vector2>();

      bool found = false;

      int maxrange = 20;

      Vector2 newpos = Vector2.zero;


      // range is the inherited action member, not a local, so the search leaves it at the last
      // radius tried. The 20 passes try radii 2 through 21.
      range = 2;



      for (int i = 0; i < maxrange; i++)
      {
        block = new List<Vector2>();
        block = Utilities.GetPointsAround(totest, range);

        for (int j = 0; j < block.Count; j++)
        {
          if (!Framework.map.GetNodeAt((int)block[j].x, (int)block[j].y).geometry.isSolid)
          {
            found = true;
            newpos = new Vector2((int)block[j].x, (int)block[j].y);
            break;

          }
        }

        if (found)
        {
          break;
        }
        else
        {
          range += 1;
        }
      }

      //all around is walls, map may be messed up at this point.
      if (!found)
      {
        // The fallback scans columns from x 0 and each column from y 0 upward, so the chosen free
        // tile has the lowest x, then the lowest y.
        for (int i = 0; i < Framework.map.width; i++)
        {
          for (int j = 0; j < Framework.map.height; j++)
          {

          if (!Framework.map.GetNodeAt(i, j).geometry.isSolid)
            {
              found = true;
              newpos = new Vector2(i, j);
              break;
            }
          }

          if (found)
          {
            break;
          }

        }
      }

      return newpos;

    }
  }
}
