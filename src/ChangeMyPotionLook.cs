/*
 * Gives a potion the look assigned to it for the run. The item name maps through Main.potionDico
 * to a key, the key maps through Main.potionLookID to a 1-based look number, and that number picks
 * a sprite from potionsSprite. Start handles world sprites, ChangeSprite handles inventory images.
 */
using UnityEngine;
using UnityEngine.UI;
using Elvavel;

public class ChangeMyPotionLook : MonoBehaviour {

	private Image myImage;
	private SpriteRenderer mySprite;
	private Item myItem;

	void Start ()
	{
		if(Main.MyState != TELNODOR.GameState.Editor)
		{
			myImage = gameObject.GetComponent<Image>();
			mySprite = gameObject.GetComponent<SpriteRenderer>();
			myItem = gameObject.GetComponent<Item>();

			if(myImage == null)
			{
				// If either lookup misses, the sprite is left unchanged. Look 1 selects index 0.
				if(Main.potionDico.ContainsKey(myItem.Name) && Main.potionLookID.ContainsKey(Main.potionDico[myItem.Name]))
				mySprite.sprite = GameData.Instance.potionsSprite[Main.potionLookID[Main.potionDico[myItem.Name]]-1];	
			}
		}
	}

	public void ChangeSprite()
	{
		myImage = gameObject.GetComponent<Image>();
		myItem = gameObject.GetComponent<DragWHandler>().myItem;

		if(Main.potionDico.ContainsKey(myItem.Name) && Main.potionLookID.ContainsKey(Main.potionDico[myItem.Name]))
			myImage.sprite = GameData.Instance.potionsSprite[Main.potionLookID[Main.potionDico[myItem.Name]]-1];	
	}
}
