/*
 * Turns the active rune into temporary spell actors on the map, after the same adjacent-enemy
 * check as a plain melee attack. Perform switches on Main.myActiveRune's name. Six spells spawn
 * one spell actor on the chosen tile, two spawn one on each of the eight tiles around the active
 * hero, and every other name spawns nothing. GoAttackThis builds each spell actor from the rune's
 * power, name and sprite and the owner's element and faction, then points its AI_Spells at the
 * tile.
 */
using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_MeleeRune")]
  public class Action_MeleeRune : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info)
    {
      Vector2 position = (Vector2)info;

      Actor target = Framework.map.GetActorAt((int)position.x, (int)position.y);

      // The target must exist, fail CompareActorFaction and be within 1.5 units, which means one
      // of the eight neighbouring tiles, before the base check runs.
      if (target != null && !owner.CompareActorFaction(target) && Vector2.Distance(owner.GetPosition(), target.GetPosition()) < 1.5f)
      {
        return base.CanPerform(info);
      }

      return false;
    }

    public override void Perform(object info)
    {
      base.Perform(info);

      Vector2 position = (Vector2)info;

      // Area spells centre on Main.ActiveHero's position, not on owner and not on the chosen tile.
      Vector2 posActor = Main.ActiveHero.GetPosition();

      // The switch reads the rune held globally in Main.myActiveRune, so the rune used is
      // whichever one is active when Perform runs.
      switch (Main.myActiveRune.Name)
      {
        //ONE TARGET
        case TELNODOR.SpellNames.Furious_Attack:
          // Furious_Attack, Dragon_Breath, Flame, Water_Geyser, Air_Slices and Ghost_Attack each
          // spawn a single spell actor on the chosen tile.
          GoAttackThis(position);
          break;

        case TELNODOR.SpellNames.Whirlwind:
          // Eight spawns go counter-clockwise around the hero, starting at +x. A hero at (4,4)
          // gives (5,4), (5,5), (4,5), (3,5), (3,4), (3,3), (4,3) and (5,3).
          GoAttackThis(new Vector2(posActor.x + 1, posActor.y));
          GoAttackThis(new Vector2(posActor.x + 1, posActor.y + 1));
          GoAttackThis(new Vector2(posActor.x, posActor.y + 1));
          GoAttackThis(new Vector2(posActor.x - 1, posActor.y + 1));
          GoAttackThis(new Vector2(posActor.x - 1, posActor.y));
          GoAttackThis(new Vector2(posActor.x - 1, posActor.y - 1));
          GoAttackThis(new Vector2(posActor.x, posActor.y - 1));
          GoAttackThis(new Vector2(posActor.x + 1, posActor.y - 1));
          break;

        // Cases that hold only break, like this one and the others below, spawn nothing, and the
        // action goes straight on to PunchIt.
        case TELNODOR.SpellNames.Dark_Aura:
          //No target ATM
          break;

        case TELNODOR.SpellNames.Soul_Blade:
          break;

        case TELNODOR.SpellNames.Soul_Projection:
          break;

        case TELNODOR.SpellNames.Evil_Eye:
          break;

        case TELNODOR.SpellNames.Heat_Weapon:
          break;

        case TELNODOR.SpellNames.Fire_Blade:
          break;

        case TELNODOR.SpellNames.Dragon_Breath:
          GoAttackThis(position);
          break;

        case TELNODOR.SpellNames.Dragon_Fire:
          break;

        case TELNODOR.SpellNames.Bulls_Eye:
          break;

        case TELNODOR.SpellNames.Elven_Bow:
          break;

        case TELNODOR.SpellNames.Multi_Shot:
          break;

        case TELNODOR.SpellNames.Elven_Speed:
          break;

        case TELNODOR.SpellNames.Lucky_Shots:
          break;

        case TELNODOR.SpellNames.Sylvan_Strength:
          break;

        case TELNODOR.SpellNames.Circular_Attack:
          // This is the same eight-tile ring as Whirlwind.
          GoAttackThis(new Vector2(posActor.x + 1, posActor.y));
          GoAttackThis(new Vector2(posActor.x + 1, posActor.y + 1));
          GoAttackThis(new Vector2(posActor.x, posActor.y + 1));
          GoAttackThis(new Vector2(posActor.x - 1, posActor.y + 1));
          GoAttackThis(new Vector2(posActor.x - 1, posActor.y));
          GoAttackThis(new Vector2(posActor.x - 1, posActor.y - 1));
          GoAttackThis(new Vector2(posActor.x, posActor.y - 1));
          GoAttackThis(new Vector2(posActor.x + 1, posActor.y - 1));
          break;

        case TELNODOR.SpellNames.Poisonous_Leaf:
          break;

        case TELNODOR.SpellNames.Wind_Shield:
          break;

        case TELNODOR.SpellNames.Wind_Arrow:
          break;

        //MAGES
        case TELNODOR.SpellNames.Fog_Of_War:
          break;

        case TELNODOR.SpellNames.Ice_Arrows:
          break;

        case TELNODOR.SpellNames.Dark_Shot:
          break;

        case TELNODOR.SpellNames.Dark_Repulsor:
          break;

        case TELNODOR.SpellNames.Poisonous_Arrows:
          break;

        case TELNODOR.SpellNames.Underworld_Spores:
          break;

        //CLERICS

        case TELNODOR.SpellNames.Benediction:
          break;

        case TELNODOR.SpellNames.Heal:
          break;

        case TELNODOR.SpellNames.Divine_Presence:
          break;

        case TELNODOR.SpellNames.Raise_Dead:
          break;

        case TELNODOR.SpellNames.Cure_Weakness:
          break;

        case TELNODOR.SpellNames.Bone_Armor:
          break;

        case TELNODOR.SpellNames.Turn_Undead:
          break;

        case TELNODOR.SpellNames.Bring_Death:
          break;

        case TELNODOR.SpellNames.Create_Food:
          break;

        case TELNODOR.SpellNames.Peace:
          break;

        case TELNODOR.SpellNames.Reincarnate:
          break;


        //WIZARD
        case TELNODOR.SpellNames.Call_Lightning:
          break;

        case TELNODOR.SpellNames.Cells_Vibration:
          break;

        case TELNODOR.SpellNames.Chaotic_Force:
          break;

        case TELNODOR.SpellNames.Entropic_Balance:
          break;

        case TELNODOR.SpellNames.Chaotic_Ball:
          break;

        case TELNODOR.SpellNames.Flame:
          GoAttackThis(position);
          break;

        case TELNODOR.SpellNames.Fire_Ball:
          break;

        case TELNODOR.SpellNames.Fire_Pillar:
          break;

        case TELNODOR.SpellNames.Meteor_Sworm:
          break;

        case TELNODOR.SpellNames.Protection_Bubble:
          break;

        case TELNODOR.SpellNames.Water_Geyser:
          GoAttackThis(position);
          break;

        case TELNODOR.SpellNames.Tsunami:
          break;

        case TELNODOR.SpellNames.Ice_Storm:
          break;

        case TELNODOR.SpellNames.Air_Walk:
          break;

        case TELNODOR.SpellNames.Rafale:
          break;

        case TELNODOR.SpellNames.Mirror_Image:
          break;

        case TELNODOR.SpellNames.Tornado:
          break;

        case TELNODOR.SpellNames.Hurl_Rock:
          break;

        case TELNODOR.SpellNames.Destroy_Wall:
          break;

        case TELNODOR.SpellNames.Earth_Grab:
          break;

        case TELNODOR.SpellNames.Earth_Fists:
          break;

        case TELNODOR.SpellNames.Ghost_Kunai:
          break;

        case TELNODOR.SpellNames.Air_Slices:
          GoAttackThis(position);
          break;

        case TELNODOR.SpellNames.Air_Impact:
          break;

        case TELNODOR.SpellNames.Ghost_Attack:
          GoAttackThis(position);
          break;

        case TELNODOR.SpellNames.Poison_Weapon:
          break;

        case TELNODOR.SpellNames.Poison_Bolt:
          break;

        case TELNODOR.SpellNames.Poison_Burst:
          break;

        case TELNODOR.SpellNames.Poison_Trap:
          break;

        case TELNODOR.SpellNames.Moon_Shadow:
          break;

        case TELNODOR.SpellNames.Hide_In_Shadow:
          break;

        case TELNODOR.SpellNames.Shadow_Weapon:
          break;

        case TELNODOR.SpellNames.Shadow_Bolt:
          break;

        case TELNODOR.SpellNames.Trap:
          break;

        case TELNODOR.SpellNames.Larceny:
          break;

        case TELNODOR.SpellNames.Blockade:
          break;

        case TELNODOR.SpellNames.Haste:
          break;


        default:
          break;
      }


      // PunchIt runs for every rune, including those that spawned nothing.
      owner.PunchIt(position);
    }

    /// <summary>
    /// Creates one spell actor on the given tile. Framework.CreateMapObject places an
    /// Actor_Melee_Rune object there, and the stats set below decide whether its hit is physical or
    /// magical.
    /// </summary>
    void GoAttackThis(Vector2 positionToAttack)
    {
     Actor actor = Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, "Actor_Melee_Rune", (int)positionToAttack.x, (int)positionToAttack.y);

      // Basic runes roll physical attack in the band Power-2 to Power+2; for example, Power 10
      // gives 8 to 12. Other elements put the same band into magicDamage and set magicChance to
      // 100/100.
      if (Main.myActiveRune.myAttackElement==TELNODOR.attackElement.Basic)
      {
        actor.statistics.attack.Set(Main.myActiveRune.Power -2, Main.myActiveRune.Power + 2);
      }
      else
      {
        actor.statistics.magicDamage.Set(Main.myActiveRune.Power - 2, Main.myActiveRune.Power + 2);
        actor.statistics.magicChance.Set(100, 100);
      }

      // Ghost_Attack also gets curse power 50 and curse chance 100.
      if (Main.myActiveRune.Name == TELNODOR.SpellNames.Ghost_Attack)
      {
        actor.statistics.cursePower.Set(50, 50);
        actor.statistics.curseChance.Set(100, 100);
      }



      // Element and faction are copied from the owner, while the name and sprite come from the
      // rune. The name is the SpellNames value converted to text.
      actor.AttackElement = owner.AttackElement;
      actor.Name = "" + Main.myActiveRune.Name;

      // The prefab has to carry BlitToDie and AI_Spells, because both are fetched with
      // GetComponent and used at once.
      actor.gameObject.GetComponent<BlitToDie>().mySprite.sprite = Main.myActiveRune.SpellSprite;

      actor.faction = owner.faction;

      // The destination handed to AI_Spells is the same tile the actor was created on.
      actor.GetComponent<AI_Spells>().destination = positionToAttack;
    }
  }
}
