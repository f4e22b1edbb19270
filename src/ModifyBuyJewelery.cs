/*
 * Stocks one shop tile with a jewelry item and sets its price. Start is skipped in the editor
 * state. If an item already lies on this tile's integer coordinates it is reused. Otherwise a
 * JewelSlot and a tier are rolled, a random member name of the matching enum becomes a spaced item
 * name, and that item is created with fromShop set. Either way, the item's sprite is copied to
 * this object's renderer and EstimatePrice runs a quarter second later to hide the item, show its
 * price and store it as GoldToGet.
 */
using UnityEngine;
using Elvavel;
public class ModifyBuyJewelery : MonoBehaviour
{
	/// <summary>
	/// Holds the tier roll, between 0 and 100.
	/// </summary>
	float Rando0;
	/// <summary>
	/// Rando is the index into the chosen name enum, and Rando2 is the index of the jewel slot.
	/// </summary>
	int Rando, Rando2;
	MapObject presentObject;
	/// <summary>
	/// The item on sale, found on this tile or created in Start, and later hidden and priced by
	/// EstimatePrice.
	/// </summary>
	public Item myItem;
	[SerializeField]
	SpriteRenderer myItemSprite;
	[SerializeField]
	TMPro.TextMeshPro myGoldTXT;
	void Start()
	{
		// No lookup, generation or pricing happens in the editor state.
		if (Main.MyState != TELNODOR.GameState.Editor)
		{
			bool TryNew = true;
			// The position is truncated to int, so x 2.7 looks up column 2.
			myItem = Elvavel.Framework.map.GetItemAt((int)transform.position.x, (int)transform.position.y);
			if (myItem != null)
			{
				TryNew = false;
				// Invoke resolves the method by its string name, so a rename of EstimatePrice
				// fails silently. The price uses the item's fields as they stand after the 0.25 s
				// delay.
				Invoke("EstimatePrice", .25f);
				myItemSprite.sprite = myItem.gameObject.GetComponent<SpriteRenderer>().sprite;
			}
			// Runs only when the tile was empty, so an item already there is kept.
			if (TryNew)
			{
				Map myMap = (Map) FindObjectOfType(typeof(Map));
				presentObject = gameObject.GetComponent<MapObject>();
				int x = (int)transform.position.x;
				int y = (int)transform.position.y;
				// The slot index is uniform over the JewelSlot name count, and the cast maps index
				// i to the JewelSlot value i.
				Rando2 = UnityEngine.Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.JewelSlot)).Length);
				TELNODOR.JewelSlot myArmorSlot = (TELNODOR.JewelSlot)Rando2;
				int mySpecie = 0;
				// Roll below 60 gives tier 1 (Classic enums, about 60%), below 90 gives tier 2
				// (Special, about 30%), and otherwise tier 3 (Named, about 10%). For example, 91.0
				// gives tier 3.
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
				// Ring, Necklace, Cloak and Gauntlet each pick one of three name enums by tier,
				// and all twelve branches build the item the same way.
				switch (myArmorSlot)
				{
					case TELNODOR.JewelSlot.Ring:
						switch (mySpecie)
						{
							case 1:
								// The name parts split on '_' are joined with one trailing space
								// each, and the final space is removed. For example, "A_B_C" gives
								// "A B C " and then "A B C", and a single-part name is unchanged.
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicRing)).Length);
								var myString0 = ((TELNODOR.ClassicRing)Rando).ToString().Split('_');
								var myText0 = string.Empty;
								for (int s = 0; s <= myString0.Length-1; s++)
								{
									myText0 = myText0 + myString0[s] + " ";
								}
								myText0 = myText0.Substring(0, myText0.Length-1);
								// The new item is placed at the tile coordinates on the Map found
								// above, under the spaced name, and marked as coming from the
								// shop.
								myItem = Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, myText0, x, y, myMap);
								myItem.fromShop = true;
								break;
							case 2:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialRing)).Length);
								var myString1 = ((TELNODOR.SpecialRing)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedRing)).Length);
								var myString2 = ((TELNODOR.NamedRing)Rando).ToString().Split('_');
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
					case TELNODOR.JewelSlot.Necklace:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicNecklace)).Length);
								var myString0 = ((TELNODOR.ClassicNecklace)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialNecklace)).Length);
								var myString1 = ((TELNODOR.SpecialNecklace)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedNecklace)).Length);
								var myString2 = ((TELNODOR.NamedNecklace)Rando).ToString().Split('_');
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
					case TELNODOR.JewelSlot.Cloak:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicCloak)).Length);
								var myString0 = ((TELNODOR.ClassicCloak)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialCloak)).Length);
								var myString1 = ((TELNODOR.SpecialCloak)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedCloak)).Length);
								var myString2 = ((TELNODOR.NamedCloak)Rando).ToString().Split('_');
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
					case TELNODOR.JewelSlot.Gauntlet:
						switch (mySpecie)
						{
							case 1:
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.ClassicGauntlet)).Length);
								var myString0 = ((TELNODOR.ClassicGauntlet)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.SpecialGauntlet)).Length);
								var myString1 = ((TELNODOR.SpecialGauntlet)Rando).ToString().Split('_');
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
								Rando = Random.Range(0, System.Enum.GetNames(typeof(TELNODOR.NamedGauntlet)).Length);
								var myString2 = ((TELNODOR.NamedGauntlet)Rando).ToString().Split('_');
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
				// Pricing is delayed as for a found item, while the sprite is taken from the new
				// item immediately.
				Invoke("EstimatePrice", .25f);
				myItemSprite.sprite = myItem.gameObject.GetComponent<SpriteRenderer>().sprite;
			}
		}
	}
	/// <summary>
	/// Deactivates the item's GameObject, computes the price, and writes it to the label and to
	/// this object's MapObject.
	/// </summary>
	void EstimatePrice()
	{
		myItem.gameObject.SetActive(false);
		// Price = 20 + (Level + 1) × 8 + rarity × 30 + particularity × 20, using the enums'
		// integer values. For example, Level 0, rarity 2 and particularity 1 give 20 + 8 + 60 + 20
		// = 108, and all zeros give 28.
		var myPrice = 20 + (myItem.Level+1) * 8 + (int)myItem.myRarity * 30 + (int)myItem.myParticularity * 20;
		myGoldTXT.text = string.Empty + myPrice;
		// Stores the same price on this object's MapObject as GoldToGet.
		gameObject.GetComponent<MapObject>().GoldToGet = myPrice;
	}
}
