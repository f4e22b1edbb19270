/*
 * Uses an item with only the shared Item.OnUse behaviour and no effect of its own.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Elvavel
{
	[AddComponentMenu("Scripts/Elvavel/Items/GenericItem")]
	public class GenericItem : Item
	{
		public override void OnUse()
		{
			base.OnUse();
		}
	}
}
