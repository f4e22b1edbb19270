/*
 * Overrides only the damage-given hook, with an empty body that does nothing.
 */
using UnityEngine;
using Elvavel;

public class RangedScript : ELVAVEL_ScriptCallback
{
    public override void OnDamageGiven(Actor defendingActor, float damage)
    {
    }
}
