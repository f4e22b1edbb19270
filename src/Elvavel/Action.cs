using UnityEngine;

namespace Elvavel
{
  /// <summary>
  /// Base of everything an actor can do in its turn. Each actor keeps its own instances, made
  /// from the prefabs "Actions/&lt;name&gt;" in Actor.Awake, and the turn system takes
  /// GetEnergyCost from the actor's energy once the action is performed.
  /// </summary>
  [AddComponentMenu("Scripts/Elvavel/Actions/Action")]
  public class Action : MonoBehaviour
  {
    [Tooltip("How far, in nodes, this action reaches.")]
    public int range = 1;

    [Tooltip("How many turns this action takes: 1 is one full turn of energy.")]
    public float turnCost = 1f;

    [Tooltip("Mana the owner must have to perform this action.")]
    public int manaCost;

    /// <summary>
    /// Set by SetOwner when the actor takes this action over.
    /// </summary>
    protected Actor owner;

    public void SetOwner(Actor owner)
    {
      this.owner = owner;
    }

    /// <summary>
    /// The checks that every action shares: the owner must have manaCost mana. The mana is
    /// spent by whoever casts, not here.
    /// </summary>
    public virtual bool CanPerform(object info)
    {
      return owner.statistics.mana.Current >= manaCost;
    }

    /// <summary>
    /// Carries the action out; subclasses do their work after calling this.
    /// </summary>
    public virtual void Perform(object info = null)
    {
    }

    /// <summary>
    /// Energy spent by performing the action: 1000, one turn's worth, per turnCost.
    /// </summary>
    public virtual int GetEnergyCost()
    {
      return (int)(TurnBasedSystem.ENERGY_THRESHOLD * turnCost);
    }

    /// <summary>
    /// Called on each of the owner's actions at the end of every turn.
    /// </summary>
    public virtual void OnTurnEnd()
    {
    }
  }
}
