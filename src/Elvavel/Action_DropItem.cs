using UnityEngine;

namespace Elvavel
{
  [AddComponentMenu("Scripts/Elvavel/Actions/Action_DropItem")]
  public class Action_DropItem : Action
  {
    /// <summary>
    /// Determines whether this instance can perform the specified info.
    /// </summary>
    public override bool CanPerform(object info = null)
    {
      // Info must be a boxed int item index; a null or other type throws on unboxing.
      int myvalue = (int)info;

      // The index must be below the item count, so an empty inventory always refuses.
      return owner.inventory.GetItemCount() > myvalue;
    }

    public override void Perform(object info = null)
    {
      base.Perform(info);
      int myvalue = (int)info;

      owner.inventory.DropItem(myvalue);
    }
  }
}
