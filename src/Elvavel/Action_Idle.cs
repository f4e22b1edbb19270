using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_Idle")]
  public class Action_Idle : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info)
    {
      // Idling is always allowed, so an actor can always spend its turn.
      return true;
    }

    public override void Perform(object info)
    {
      base.Perform(info);
    }
  }
}
