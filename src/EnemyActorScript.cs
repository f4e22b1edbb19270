/*
 * Enemy behaviour hooks: dropping loot on death, logging hits to the message box, and at each turn
 * end toggling traps and applying damage-over-time effects. Poison, bleed and fire each deal their
 * current total value as damage, refresh the life bar and count their duration down, while curse
 * only counts down. When a duration reaches zero, the flag is cleared and both the value and the
 * duration are set to 0.
 */
using UnityEngine;
using TELNODOR;
using Elvavel;

public class EnemyActorScript : ELVAVEL_ScriptCallback
{
    public override void OnDeath(Actor killingActor)
    {
        //Drop loot from loot table.
        LootTable lootTable = mapObject.GetComponent<LootTable>();
        // Position components are truncated to ints before being passed to DropItems.
        lootTable.DropItems((int)owner.GetPosition().x, (int)owner.GetPosition().y);
    }

    public override void OnDamageGiven(Actor defendingActor, float damage)
    {
        ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["slash"] + " <color=red>" + owner.Name + " has hit " + defendingActor.Name + " for: " + damage + " HP<color=white>");
    }

    public override void OnTurnEnd()
    {
        // Traps flip isActive at every turn end, so a trap is active on alternate turns. Its first
        // sprite renderer is tinted clear when it goes inactive.
        if (owner.GetMapObject().objectsubType == MapObject.ObjectSubType.Trap)
        {
            if (owner.isActive)
            {
                owner.isActive = false;
                owner.GetMapObject().spriteRendererRef[0].color = Color.clear;
            }
            else
            {
                owner.isActive = true;
            }
        }

        if (owner.isPoisoned)
        {
            // Health is reduced by the poison value from the total statistics, cast to int, so
            // poison 7.6 removes 7.
            owner.statistics.health.Modify((int)-owner.GetTotalStatistics().myPoison.Current);
            if (owner.statistics.health.Current <= 0)
            {
                owner.OnDeath(owner, Main.ActiveHero);
            }
            ELVAVEL_UI.instance.ShowDamagePoison(owner.gameObject, (int)owner.GetTotalStatistics().myPoison.Current);

            owner.lifeBar.transform.localScale = new Vector3(owner.GetTotalStatistics().health.Current / owner.GetTotalStatistics().health.Max, 1, 1);
            owner.statistics.myPoisonDuration.Modify(-1);
            // The duration is decremented before the check, so an effect with duration 3 deals
            // damage on three turn ends.
            if (owner.statistics.myPoisonDuration.Current <= 0)
            {
                owner.isPoisoned = false;
                owner.statistics.myPoisonDuration.Set(0, 0);
                owner.statistics.myPoison.Set(0, 0);
            }
        }

        if (owner.isCursed)
        {
            // Curse deals no damage here; only its duration is counted down and cleared.
            owner.statistics.myCurseDuration.Modify(-1);
            if (owner.statistics.myCurseDuration.Current <= 0)
            {
                owner.isCursed = false;
                owner.statistics.myCurseDuration.Set(0, 0);
                owner.statistics.myCurse.Set(0, 0);
            }
        }

        if (owner.isBleeding)
        {
            owner.statistics.health.Modify((int)-owner.GetTotalStatistics().myBleed.Current);
            ELVAVEL_UI.instance.ShowDamageBleed(owner.gameObject, (int)owner.GetTotalStatistics().myBleed.Current);
            owner.statistics.myBleedDuration.Modify(-1);
            if (owner.statistics.health.Current <= 0)
            {
                owner.OnDeath(owner, Main.ActiveHero);
            }
            owner.lifeBar.transform.localScale = new Vector3(owner.GetTotalStatistics().health.Current / owner.GetTotalStatistics().health.Max, 1, 1);
            if (owner.statistics.myBleedDuration.Current <= 0)
            {
                owner.isBleeding = false;
                owner.statistics.myBleedDuration.Set(0, 0);
                owner.statistics.myBleed.Set(0, 0);
            }
        }

        if (owner.isOnFire)
        {
            // Fire goes through the same damage, death check, life bar and expiry steps as bleed.
            owner.statistics.health.Modify((int)-owner.GetTotalStatistics().myFire.Current);
            ELVAVEL_UI.instance.ShowDamageFire(owner.gameObject, (int)owner.GetTotalStatistics().myFire.Current);
            owner.statistics.myFireDuration.Modify(-1);
            if (owner.statistics.health.Current <= 0)
            {
                owner.OnDeath(owner, Main.ActiveHero);
            }
            owner.lifeBar.transform.localScale = new Vector3(owner.GetTotalStatistics().health.Current / owner.GetTotalStatistics().health.Max, 1, 1);
            if (owner.statistics.myFireDuration.Current <= 0)
            {
                owner.isOnFire = false;
                owner.statistics.myFireDuration.Set(0, 0);
                owner.statistics.myFire.Set(0, 0);
            }
        }
    }

}
