/*
 * Gives a scroll the look assigned to it for the run. The item name maps through Main.scrollDico
 * to a key, the key maps through Main.scrollLookID to a 1-based look number, and that number picks
 * a sprite from scrollsSprite. Start handles world sprites, ChangeSprite handles inventory images.
 */
using UnityEngine;
using UnityEngine.UI;
using Elvavel;

public class ChangeMyScrollLook : MonoBehaviour {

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
				if(Main.scrollDico.ContainsKey(myItem.Name) && Main.scrollLookID.ContainsKey(Main.scrollDico[myItem.Name]))
				mySprite.sprite = GameData.Instance.scrollsSprite[Main.scrollLookID[Main.scrollDico[myItem.Name]]-1];	
			}
		}
	}

	public void ChangeSprite()
	{
		myImage = gameObject.GetComponent<Image>();
		myItem = gameObject.GetComponent<DragWHandler>().myItem;

		if(Main.scrollDico.ContainsKey(myItem.Name) && Main.scrollLookID.ContainsKey(Main.scrollDico[myItem.Name]))
			myImage.sprite = GameData.Instance.scrollsSprite[Main.scrollLookID[Main.scrollDico[myItem.Name]]-1];	
	}
}
