/*
 * Stocks one shop tile with an armor item and sets its price. Start does nothing in the editor
 * state. Otherwise it reuses any item already lying on this tile's integer coordinates. If there
 * is none, it rolls an armor slot and a tier, turns a random member name of the matching enum into
 * a spaced item name, and creates that item with fromShop set. Both paths copy the item's sprite
 * onto this object's renderer and queue EstimatePrice for a quarter second later, which hides the
 * item, shows the price and stores it as GoldToGet.
 */
using UnityEngine;
using Elvavel;
public class ModifyBuyArmor : MonoBehaviour
{
	/// <summary>
	/// Holds the tier roll, in the 0 to 100 range.
	/// </summary>
	float Rando0;
	/// <summary>
	/// Rando holds the index drawn from the chosen name enum, and Rando2 holds the index drawn for
	/// the armor slot.
	/// </summary>
	int Rando, Rando2;
	MapObject presentObject;
	/// <summary>
	/// The item on sale: the one found on this tile or the one created in Start. EstimatePrice
	/// reads and hides it.
	/// </summary>
	public Item myItem;
	[SerializeField]
	SpriteRenderer myItemSprite;
	[SerializeField]
	TMPro.TextMeshPro myGoldTXT;
	void Start()
	{
		// In the editor state nothing is looked up, generated or priced.
		if (Main.MyState != TELNODOR.GameState.Editor)
		{
			bool TryNew = true;
			// The casts truncate toward zero, so a position of 4.9 looks up tile 4.
			myItem = Elvavel.Framework.map.GetItemAt((int)transform.position.x, (int)transform.position.y);
			if (myItem != null)
			{
				TryNew = false;
				// Invoke finds the method by its string name, so renaming EstimatePrice breaks the
				// call without a compile error. After the delay, the price is read from the item's
				// fields as they are at that time.
				Invoke("EstimatePrice", .25f);
				myItemSprite.sprite = myItem.gameObject.GetComponent<SpriteRenderer>().sprite;
			}
			// Reached only when the tile held no item, so an existing item is never replaced.
			if (TryNew)
			{
				Map myMap = (Map) FindObjectOfType(typeof(Map));
				presentObject = gameObject.GetComponent<MapObject>();
				int x = (int)transform.position.x;
				int y = (int)transform.position.y;
				// The slot is drawn uniformly from the count of ArmorSlot names, and the cast on
				// the next line maps index i to the ArmorSlot value i.
				Rando2 = UnityEngine.Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ArmorSlot)).Length);
				TELNODOR.ArmorSlot myArmorSlot = (TELNODOR.ArmorSlot)Rando2;
				int mySpecie = 0;
				// Below 60 gives tier 1 (Classic enums, about 60%), below 90 gives tier 2
				// (Special, about 30%), and the rest gives tier 3 (Named, about 10%). For example,
				// a roll of 72.4 gives tier 2.
				Rando0 = UnityEngine.Random.Range(0f, 100f);
				if (Rando0 < 60f)
				{
					mySpecie = 1;
				}
				else
				if (Rando0 < 90f)
				{
					mySpecie = 2;
				}
				else
				{
					mySpecie = 3;
				}
				// Each slot and tier pair picks its own name enum, and every branch builds the
				// name and the item the same way.
				switch (myArmorSlot)
				{
					case TELNODOR.ArmorSlot.Head:
						switch (mySpecie)
						{
							case 1:
								// The enum name is split on underscores, each part gets a trailing
								// space, and the last space is cut off. For example, "A_B" becomes
								// "A B " and then "A B". A name without underscores comes through
								// unchanged.
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicHead)).Length);
								var myString0 = ((TELNODOR.ClassicHead)Rando).ToString().Split('_');
								var myText0 = string.Empty;
								for (int s = 0; s <= myString0.Length-1; s++)
								{
									myText0 = myText0 + myString0[s] + " ";
								}
								myText0 = myText0.Substring(0, myText0.Length-1);
								// The spaced name, the tile coordinates and the Map found above go
								// to CreateMapObject. The new item is then flagged as shop stock.
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText0, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 2:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialHead)).Length);
								var myString1 = ((TELNODOR.SpecialHead)Rando).ToString().Split('_');
								var myText1 = string.Empty;
								for (int s = 0; s <= myString1.Length-1; s++)
								{
									myText1 = myText1 + myString1[s] + " ";
								}
								myText1 = myText1.Substring(0, myText1.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText1, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 3:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedHead)).Length);
								var myString2 = ((TELNODOR.NamedHead)Rando).ToString().Split('_');
								var myText2 = string.Empty;
								for (int s = 0; s <= myString2.Length-1; s++)
								{
									myText2 = myText2 + myString2[s] + " ";
								}
								myText2 = myText2.Substring(0, myText2.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText2, x, y, myMap);
								myItem.fromShop = true;
								break;
						}
						break;
					case TELNODOR.ArmorSlot.Torso:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicTorso)).Length);
								var myString0 = ((TELNODOR.ClassicTorso)Rando).ToString().Split('_');
								var myText0 = string.Empty;
								for (int s = 0; s <= myString0.Length-1; s++)
								{
									myText0 = myText0 + myString0[s] + " ";
								}
								myText0 = myText0.Substring(0, myText0.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText0, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 2:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialTorso)).Length);
								var myString1 = ((TELNODOR.SpecialTorso)Rando).ToString().Split('_');
								var myText1 = string.Empty;
								for (int s = 0; s <= myString1.Length-1; s++)
								{
									myText1 = myText1 + myString1[s] + " ";
								}
								myText1 = myText1.Substring(0, myText1.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText1, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 3:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedTorso)).Length);
								var myString2 = ((TELNODOR.NamedTorso)Rando).ToString().Split('_');
								var myText2 = string.Empty;
								for (int s = 0; s <= myString2.Length-1; s++)
								{
									myText2 = myText2 + myString2[s] + " ";
								}
								myText2 = myText2.Substring(0, myText2.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText2, x, y, myMap);
								myItem.fromShop = true;
								break;
						}
						break;
					case TELNODOR.ArmorSlot.Boot:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicBoot)).Length);
								var myString0 = ((TELNODOR.ClassicBoot)Rando).ToString().Split('_');
								var myText0 = string.Empty;
								for (int s = 0; s <= myString0.Length-1; s++)
								{
									myText0 = myText0 + myString0[s] + " ";
								}
								myText0 = myText0.Substring(0, myText0.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText0, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 2:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialBoot)).Length);
								var myString1 = ((TELNODOR.SpecialBoot)Rando).ToString().Split('_');
								var myText1 = string.Empty;
								for (int s = 0; s <= myString1.Length-1; s++)
								{
									myText1 = myText1 + myString1[s] + " ";
								}
								myText1 = myText1.Substring(0, myText1.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText1, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 3:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedBoot)).Length);
								var myString2 = ((TELNODOR.NamedBoot)Rando).ToString().Split('_');
								var myText2 = string.Empty;
								for (int s = 0; s <= myString2.Length-1; s++)
								{
									myText2 = myText2 + myString2[s] + " ";
								}
								myText2 = myText2.Substring(0, myText2.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText2, x, y, myMap);
								myItem.fromShop = true;
								break;
						}
						break;
					case TELNODOR.ArmorSlot.Shield:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicShield)).Length);
								var myString0 = ((TELNODOR.ClassicShield)Rando).ToString().Split('_');
								var myText0 = string.Empty;
								for (int s = 0; s <= myString0.Length-1; s++)
								{
									myText0 = myText0 + myString0[s] + " ";
								}
								myText0 = myText0.Substring(0, myText0.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText0, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 2:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialShield)).Length);
								var myString1 = ((TELNODOR.SpecialShield)Rando).ToString().Split('_');
								var myText1 = string.Empty;
								for (int s = 0; s <= myString1.Length-1; s++)
								{
									myText1 = myText1 + myString1[s] + " ";
								}
								myText1 = myText1.Substring(0, myText1.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText1, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 3:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedShield)).Length);
								var myString2 = ((TELNODOR.NamedShield)Rando).ToString().Split('_');
								var myText2 = string.Empty;
								for (int s = 0; s <= myString2.Length-1; s++)
								{
									myText2 = myText2 + myString2[s] + " ";
								}
								myText2 = myText2.Substring(0, myText2.Length-1);
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText2, x, y, myMap);
								myItem.fromShop = true;
								break;
						}
						break;
				}
				// This is the same delayed pricing as for a found item. The sprite is copied at
				// once from the new item's SpriteRenderer.
				Invoke("EstimatePrice", .25f);
				myItemSprite.sprite = myItem.gameObject.GetComponent<SpriteRenderer>().sprite;
			}
		}
	}
	/// <summary>
	/// Hides the item's GameObject, then prices the item and writes that price to both the label
	/// and the MapObject.
	/// </summary>
	void EstimatePrice()
	{
		myItem.gameObject.SetActive(false);
		// Price = 20 + (Level + 1) × 8 + rarity × 30 + particularity × 20, using the enums'
		// integer values. For example, Level 2, rarity 1 and particularity 0 give 20 + 24 + 30 + 0
		// = 74, and all zeros give 28.
		var myPrice = 20 + (myItem.Level+1) * 8 + (int)myItem.myRarity * 30 + (int)myItem.myParticularity * 20;
		myGoldTXT.text = string.Empty + myPrice;
		// GoldToGet on this object's MapObject gets the same number the label shows.
		gameObject.GetComponent<MapObject>().GoldToGet = myPrice;
	}
}
