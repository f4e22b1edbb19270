/*
 * Stocks one shop tile with a weapon and sets its price. Start does nothing in the editor state.
 * Otherwise it first reuses any item already on this tile's integer coordinates. If there is none,
 * it rolls a weapon slot and a tier, converts a random member name of the matching enum into a
 * spaced item name, and creates that item with fromShop set. Both paths copy the item's sprite to
 * this object's renderer and queue EstimatePrice for 0.25 s later, which hides the item, shows the
 * price and stores it as GoldToGet.
 */
using UnityEngine;
using Elvavel;
public class ModifyBuyWeapon : MonoBehaviour
{
	/// <summary>
	/// Holds the tier roll, in the range 0 to 100.
	/// </summary>
	float Rando0;
	/// <summary>
	/// Rando is the index drawn from the selected name enum, and Rando2 is the index drawn for the
	/// weapon slot.
	/// </summary>
	int Rando, Rando2;
	MapObject presentObject;
	/// <summary>
	/// The weapon on sale, either found on this tile or created in Start. EstimatePrice hides and
	/// prices it.
	/// </summary>
	public Item myItem;
	[SerializeField]
	SpriteRenderer myItemSprite;
	[SerializeField]
	TMPro.TextMeshPro myGoldTXT;
	void Start()
	{
		// The editor state skips lookup, generation and pricing.
		if (Main.MyState != TELNODOR.GameState.Editor)
		{
			bool TryNew = true;
			// The casts truncate toward zero, so a y of 5.5 looks up row 5.
			myItem = Elvavel.Framework.map.GetItemAt((int)transform.position.x, (int)transform.position.y);
			if (myItem != null)
			{
				TryNew = false;
				// Invoke calls by string name, so renaming EstimatePrice breaks it without a
				// compiler error. The price reflects the item's fields after the delay.
				Invoke("EstimatePrice", .25f);
				myItemSprite.sprite = myItem.gameObject.GetComponent<SpriteRenderer>().sprite;
			}
			// Reached only when no item was on the tile, so a found item is never replaced.
			if (TryNew)
			{
				Map myMap = (Map) FindObjectOfType(typeof(Map));
				presentObject = gameObject.GetComponent<MapObject>();
				int x = (int)transform.position.x;
				int y = (int)transform.position.y;
				// The slot is drawn uniformly over the WeaponSlot name count, and the cast maps
				// index i to the WeaponSlot value i.
				Rando2 = UnityEngine.Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.WeaponSlot)).Length);
				TELNODOR.WeaponSlot myArmorSlot = (TELNODOR.WeaponSlot)Rando2;
				int mySpecie = 0;
				// Below 60 means tier 1 (Classic enums, about 60%), below 90 means tier 2
				// (Special, about 30%), and anything else means tier 3 (Named, about 10%). For
				// example, 12.5 gives tier 1.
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
				// MainHand1H, MainHand2H, Ranged and Thrown each choose one of three name enums by
				// tier, and every branch builds the weapon the same way.
				switch (myArmorSlot)
				{
					case TELNODOR.WeaponSlot.MainHand1H:
						switch (mySpecie)
						{
							case 1:
								// Underscore-separated parts of the enum name are joined with a
								// trailing space each, and then the last space is dropped. For
								// example, "A_B" becomes "A B " and then "A B". A name with no
								// underscore stays as it is.
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.Classic1H)).Length);
								var myString0 = ((TELNODOR.Classic1H)Rando).ToString().Split('_');
								var myText0 = string.Empty;
								for (int s = 0; s <= myString0.Length-1; s++)
								{
									myText0 = myText0 + myString0[s] + " ";
								}
								myText0 = myText0.Substring(0, myText0.Length-1);
								// CreateMapObject gets the spaced name, the tile coordinates and
								// the Map found above. The new weapon is then marked as shop
								// stock.
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText0, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 2:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.Special1H)).Length);
								var myString1 = ((TELNODOR.Special1H)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.Named1H)).Length);
								var myString2 = ((TELNODOR.Named1H)Rando).ToString().Split('_');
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
					case TELNODOR.WeaponSlot.MainHand2H:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.Classic2H)).Length);
								var myString0 = ((TELNODOR.Classic2H)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.Special2H)).Length);
								var myString1 = ((TELNODOR.Special2H)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.Named2H)).Length);
								var myString2 = ((TELNODOR.Named2H)Rando).ToString().Split('_');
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
					case TELNODOR.WeaponSlot.Ranged:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicRanged)).Length);
								var myString0 = ((TELNODOR.ClassicRanged)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialRanged)).Length);
								var myString1 = ((TELNODOR.SpecialRanged)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedRanged)).Length);
								var myString2 = ((TELNODOR.NamedRanged)Rando).ToString().Split('_');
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
					case TELNODOR.WeaponSlot.Thrown:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicThrown)).Length);
								var myString0 = ((TELNODOR.ClassicThrown)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialThrown)).Length);
								var myString1 = ((TELNODOR.SpecialThrown)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedThrown)).Length);
								var myString2 = ((TELNODOR.NamedThrown)Rando).ToString().Split('_');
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
				// Pricing is delayed just as for a found item, while the sprite is copied right
				// away from the new weapon.
				Invoke("EstimatePrice", .25f);
				myItemSprite.sprite = myItem.gameObject.GetComponent<SpriteRenderer>().sprite;
			}
		}
	}
	/// <summary>
	/// Hides the weapon's GameObject, then computes its price and writes it to both the label and
	/// the MapObject.
	/// </summary>
	void EstimatePrice()
	{
		myItem.gameObject.SetActive(false);
		// Price = 20 + (Level + 1) × 8 + rarity × 30 + particularity × 20, using the enums'
		// integer values. For example, Level 4, rarity 0 and particularity 2 give 20 + 40 + 0 + 40
		// = 100, and all zeros give 28.
		var myPrice = 20 + (myItem.Level+1) * 8 + (int)myItem.myRarity * 30 + (int)myItem.myParticularity * 20;
		myGoldTXT.text = string.Empty + myPrice;
		// Saves the same price as GoldToGet on this object's MapObject.
		gameObject.GetComponent<MapObject>().GoldToGet = myPrice;
	}
}
