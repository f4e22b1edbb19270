/*
 * Handles using a rune item by counting how many of the first 16 runes of the active hero's class
 * are already known, opening the rune choice window unless all are known, and then playing the map
 * object's shudder sound.
 */
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    // Class is responsible for checking and setting the event trigger for the game to display a 'teach spell'
    // window to the player. 
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Items/Consumables/Use Rune")]
    public class UseRune: Item
    {
        public override void OnUse()
        {
            // The base call decrements usageCount even when every spell is already known.
            base.OnUse();

            // Stays 0 for a hero class with no case below, so that hero always gets the rune
            // choice window.
            int count = 0;
            switch(Main.ActiveHeroStats.HeroClass)
            {
                case TELNODOR.typeClass.Warrior:
                    for (int i = 0; i < 16; i++)
                        if (GameData.Instance.WarriorRunes[i].isKnown)
                            count++;
                    break;

                case TELNODOR.typeClass.Archer:
                    for (int i = 0; i < 16; i++)
                        if (GameData.Instance.ArcherRunes[i].isKnown)
                            count++;
                    break;

                case TELNODOR.typeClass.Priest:
                    for (int i = 0; i < 16; i++)
                        if (GameData.Instance.PriestRunes[i].isKnown)
                            count++;
                    break;

                case TELNODOR.typeClass.Mage:
                    for (int i = 0; i < 16; i++)
                        if (GameData.Instance.MageRunes[i].isKnown)
                            count++;
                    break;

                case TELNODOR.typeClass.Thief:
                    for (int i = 0; i < 16; i++)
                        if (GameData.Instance.ThiefRunes[i].isKnown)
                            count++;
                    break;
            }
            // Exactly 16 known means every checked slot is learned, while any lower count, such as
            // 15, offers a new rune.
            if (count != 16)
            {
                ELVAVEL_UI.instance.ShowRuneChoice();
                ELVAVEL_UI.instance.messageBox.AddEntry("You found a new Rune Spell!");
            }
            else
                ELVAVEL_UI.instance.messageBox.AddEntry("You already know all the spells.");

            // Reads the MapObject that Item requires on the same object.
            AudioController.Play(gameObject.GetComponent<MapObject>().ShudderSound);
        }
    }
}
