/*
 * Unlocks a bestiary entry. A nonzero cardID marks index cardID-1 in Main.MobsID, saves player
 * prefs and logs the card name, so card 1 sets index 0; with cardID 0 only the base use step runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
namespace Elvavel
{
	public class UseMobCard : Item
	{
		public int cardID;
		public string cardName;
		public override void OnUse()
		{
			base.OnUse();
			bool canRead=false;
			if (cardID != 0) {
				Main.MobsID[cardID-1] = true;
				SaveGame.PlayerPref();
				ELVAVEL_UI.instance.messageBox.AddEntry ("<color=green>You added "+cardName+ " to the Bestiary<color=white>");
				AudioController.Play (this.gameObject.GetComponent<MapObject> ().ShudderSound);
			}
		}
	}
}
