using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_DestroyWall")]
  public class Action_DestroyWall : Action
  {
    /// <summary>
    /// The target must be a neighbouring wall, diagonals included, that leaves rubble behind (its
    /// DestroyedName). The outer ring of the map never breaks, so the map stays closed.
    /// </summary>
    public override bool CanPerform(object info)
    {
      Vector2 position = (Vector2)info;
      int x = (int)position.x;
      int y = (int)position.y;

      if (x <= 0 || y <= 0 || x >= Framework.map.width - 1 || y >= Framework.map.height - 1)
      {
        return false;
      }

      MapObject wall = Framework.map.GetNodeAt(x, y).geometry;
      if (wall != null && wall.isSolid && !string.IsNullOrEmpty(wall.DestroyedName) && Vector2.Distance(owner.GetPosition(), position) < 1.5f)
      {
        return base.CanPerform(info);
      }

      return false;
    }

    /// <summary>
    /// Replaces the wall with its rubble tile and ends the precast rune, as a rune that hits an
    /// actor does in Combat.
    /// </summary>
    public override void Perform(object info)
    {
      base.Perform(info);

      Vector2 position = (Vector2)info;
      MapObject wall = Framework.map.GetNodeAt((int)position.x, (int)position.y).geometry;

      AudioController.Play(wall.DestroyedSound);
      Framework.CreateMapObject(MapObject.ObjectType.Geometry, wall.DestroyedName, (int)position.x, (int)position.y);
      ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["magic"] + " <color=yellow>The wall crumbles!<color=white>");
      ELVAVEL_UI.instance.ResetMagicCompass();

      owner.PunchIt(position);
    }
  }
}
