/*
 * Lets a monster cast a ranged bolt at a tile within its range. Perform first launches a visual
 * projectile that DOTween slides to the tile. It then creates an Actor_MobBolt spell actor there
 * that carries the owner's magic damage and faction. If an actor stood on the tile, the bolt hits
 * at once through Action_RangedContact. The two fields carry state from ShootMobSpell to the
 * tween's completion callback.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_MobSpell")]
  public class Action_MobSpell : Action
  {
    /// <summary>
    /// Display name of the bolt picked for the owner's element, set again on each shot.
    /// </summary>
    private string MobBolt;

    /// <summary>
    /// Projectile effect of the most recently launched visual; FinishSpell calls StartToBlit on it
    /// when the tween ends.
    /// </summary>
    private ProjectileEffect myEffect;

    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info)
    {
      Vector2 position = (Vector2)info;

      // Candidate tiles come from Framework.GetPointsAround using the inherited range. The owner's
      // own tile is rejected separately, before the list is consulted.
      List<Vector2> listAttack = Framework.GetPointsAround(owner.GetPosition(), range,true,true,true,true);

      if (position == owner.GetPosition())
      {
        return false;
      }
      else if (listAttack.Contains(position))
      {
        return base.CanPerform(info);
      }

      return false;
    }

    public override void Perform(object info)
    {
      base.Perform(info);

      Vector2 position = (Vector2)info;

      // The target is looked up before anything is spawned, so the later hit check reflects who
      // stood on the tile at cast time.
      Actor target = Framework.map.GetActorAt((int)position.x, (int)position.y);

      ShootMobSpell(position);

      Actor actor = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_MobBolt", (int)position.x, (int)position.y,Framework.map);

      actor.faction = owner.faction;

      // The bolt takes the current and max magic damage from the owner's total statistics, and
      // gets fixed magicChance 100/100 and energy 1000/1000.
      Statistics actorStats = owner.GetTotalStatistics();

      actor.GetComponent<AI_Spells>().destination = position;
      actor.statistics.magicChance.Set(100, 100);
      actor.statistics.magicDamage.Set(actorStats.magicDamage.Current, actorStats.magicDamage.Max);
      actor.statistics.energy.Set(1000, 1000);


      // Both Name and actorParentName take the caster's name rather than the bolt's.
      actor.Name = owner.Name;

      actor.actorParentName = owner.Name;

      actor.AttackElement = owner.AttackElement;


      // The single & evaluates both sides, so CanPerform is called even when no actor was on the
      // tile. The bolt acts only when both sides are true.
      if(actor.CanPerform<Action_RangedContact>(position) & target!=null)
      {
        actor.SetAction<Action_RangedContact>(position);
        actor.PerformAction();
      }

    }

    private void ShootMobSpell(Vector2 dest)
    {
      // The z 1 endpoints are used only to compute the direction; the tween below moves to dest
      // itself.
      Vector3 orig3 = new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1);
      Vector3 dest3 = new Vector3(dest.x, dest.y, 1);

      float distance = Vector2.Distance(owner.GetPosition(), dest);

      Vector3 directionVector = dest3 - orig3;
      directionVector.Normalize();

      GameObject spell = new GameObject();

      // Each element loads its own bolt prefab from Resources at the owner's position. Basic and
      // Magic share BoltMagic, and Fire uses DragonBreath for dragon mobs and BoltFire for all
      // others.
      switch (owner.AttackElement)
      {
        case TELNODOR.attackElement.Basic:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltMagic"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Magic Bolt";
          break;

        case TELNODOR.attackElement.Magic:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltMagic"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Magic Bolt";
          break;

        case TELNODOR.attackElement.Fire:
          if (owner.MobType == TELNODOR.typeMob.Dragon)
          {
            spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/DragonBreath"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
            MobBolt = "Dragon Breath";
          }
          else
          {
            spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltFire"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
            MobBolt = "Fire Bolt";
          }
          break;

        case TELNODOR.attackElement.Water:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltWater"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Water Bolt";
          break;

        case TELNODOR.attackElement.Earth:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltEarth"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Earth Bolt";
          break;

        case TELNODOR.attackElement.Electricity:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltElectric"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Electric Bolt";
          break;

        case TELNODOR.attackElement.Void:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltVoid"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Void Bolt";
          break;

        case TELNODOR.attackElement.Poison:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltPoison"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Poison Bolt";
          break;

        case TELNODOR.attackElement.Divine:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltDivine"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Divine Bolt";
          break;

        case TELNODOR.attackElement.Chaos:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltChaos"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Chaos Bolt";
          break;

        case TELNODOR.attackElement.Wind:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltWind"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Wind Bolt";
          break;

        case TELNODOR.attackElement.Nature:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltNature"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Nature Bolt";
          break;

        case TELNODOR.attackElement.Death:
          spell = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltDeath"), new Vector3(owner.GetPosition().x, owner.GetPosition().y, 1), Quaternion.identity);
          MobBolt = "Death Bolt";
          break;
      }

      myEffect = spell.GetComponent<ProjectileEffect>();

      float speed = 0.1f;

      // Atan2 of the unit direction, in degrees, turns the sprite around z toward the target. A
      // target straight up (+y) gives 90, and one to the left gives 180.
      float angle = Mathf.Atan2(directionVector.y, directionVector.x) * Mathf.Rad2Deg;
      spell.gameObject.transform.rotation = Quaternion.Euler(0, 0, angle);

      AudioController.Play(myEffect.CastSound);

      // Travel time is 0.1 s per unit of distance, so a target 5 tiles away takes 0.5 s;
      // FinishSpell runs on completion.
      spell.transform.DOMove(dest, distance * speed).OnComplete(FinishSpell);
    }

    /// <summary>
    /// Runs once the projectile reaches its tile and starts StartToBlit on the stored myEffect.
    /// </summary>
    void FinishSpell()
    {
      myEffect.StartToBlit();
    }


  }
}
