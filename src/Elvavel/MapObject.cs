using System.Globalization;
using DG.Tweening;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// Anything that stands on a map node: tiles, items, actors and general objects. It says how
    /// the object blocks movement and sight, how it lights its surroundings, and writes and reads
    /// its own part of a map save line.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Map/MapObject")]
    public class MapObject : MonoBehaviour
    {
        /// <summary>
        /// Saved as its integer value in scenes and prefabs, and it picks the prefab folder in
        /// Framework.CreateMapObject, so members are only ever appended.
        /// </summary>
        public enum ObjectType
        {
            Geometry,
            Miscellaneous,
            Deco,
            Item,
            Actor,
            GeneralObject
        }

        /// <summary>
        /// What the hero does on bumping into the object (AI_Player.GoCheckSpecial) and what
        /// Shudder does with it. Saved by value, like ObjectType.
        /// </summary>
        public enum ObjectSubType
        {
            Default,
            Door,
            OpenedDoor,
            ClosedDoor,
            Chasm,
            Trap,
            Panel,
            Faery,
            Captain,
            Vendor,
            Werewolf,
            Scripture,
            Tombstone,
            Altar,
            Vase,
            Barril,
            Bush,
            Shelf,
            Sarcophagus,
            Cocoon,
            Chest,
            Pedestal,
            ArmorRack,
            WeaponRack,
            Seed,
            Bed
        }

        /// <summary>
        /// The ID of a closed door that is hidden in the wall until the hero finds it.
        /// </summary>
        public const int HIDDEN_DOOR_ID = 4;

        /// <summary>
        /// A closed door with ID 1, 2 or 3 opens only with the key at ID-1 here.
        /// </summary>
        public static readonly string[] doorKeys = { "Copper Key", "Iron Key", "Gold Key" };

        [Tooltip("Which layer of a map node this object takes.")]
        public ObjectType objectType;

        [Tooltip("What happens when the hero bumps into this object.")]
        public ObjectSubType objectsubType;

        /// <summary>
        /// Its meaning depends on the sub type: the text of a panel, faery, captain, vendor,
        /// scripture or tombstone (1-based), the key of a closed door, the map of a seed.
        /// </summary>
        [Tooltip("Text index, key or map number, depending on the sub type. Saved with the map.")]
        public int ID;

        [Tooltip("Whether actors are kept from walking onto this object's node.")]
        public bool isSolid;

        [Tooltip("Whether this object stops light and line of sight.")]
        public bool blocksVision;

        [Tooltip("Whether this object is a light source once it has been seen.")]
        public bool emitsLight;

        [Tooltip("Radius, in nodes, of the light this object emits.")]
        public float lightRadius;

        [Tooltip("Color of the light this object emits.")]
        public Color lightColor = Color.white;

        [Tooltip("Whether arrows, thrown weapons and spells break this object instead of flying on.")]
        public bool CanShudder;

        [Tooltip("Sound played when this object is shaken (or used, for items).")]
        public string ShudderSound;

        [Tooltip("Sound played when this object breaks or opens (or is equipped, for items).")]
        public string DestroyedSound;

        [Tooltip("Prefab that replaces this object once it is broken, opened or bought.")]
        public string DestroyedName;

        [Tooltip("Price of what a pedestal offers.")]
        public int GoldToGet;

        /// <summary>
        /// The animation to play; TestAnimState hands it to the animator.
        /// </summary>
        public TELNODOR.AnimState myAnimState;

        [Tooltip("Alternative sprites of this object, such as the armed and disarmed look of a trap.")]
        public Sprite[] spriteRef;

        [Tooltip("The renderers that show this object; SetColor tints all of them.")]
        public SpriteRenderer[] spriteRendererRef;

        /// <summary>
        /// Names the ELVAVEL_ScriptCallback classes that follow this object's life; they are
        /// created in Start.
        /// </summary>
        public ELVAVEL_ScriptObject scriptObject = new ELVAVEL_ScriptObject();

        /// <summary>
        /// Start runs once the object has been placed: CreateMapObject has registered it and the
        /// map loader has read its save line, so OnCreated sees the object where it stands.
        /// </summary>
        private void Start()
        {
            if (!scriptObject.Initialized)
            {
                scriptObject.Initialize(this);
                scriptObject.CallScript("OnCreated");
            }
        }

        /// <summary>
        /// Hands myAnimState to the animator of this object's sprite, as its "AnimState" integer.
        /// Objects without an animator have nothing to play.
        /// </summary>
        public void TestAnimState()
        {
            Animator animator = GetComponentInChildren<Animator>();
            if (animator != null)
            {
                animator.SetInteger("AnimState", (int)myAnimState);
            }
        }

        /// <summary>
        /// Tints every renderer of this object.
        /// </summary>
        public void SetColor(Color color)
        {
            if (spriteRendererRef == null)
            {
                return;
            }

            for (int i = 0; i < spriteRendererRef.Length; i++)
            {
                if (spriteRendererRef[i] != null)
                {
                    spriteRendererRef[i].color = color;
                }
            }
        }

        /// <summary>
        /// The object is hit or bumped into. A pedestal offers its item for sale, a closed door
        /// opens if it is not locked or the hero has its key, a hidden door only rings like a
        /// wall, and anything else breaks open: it drops its loot and is replaced by its
        /// DestroyedName prefab, or removed when it has none.
        /// </summary>
        public void Shudder()
        {
            int x = Mathf.RoundToInt(transform.position.x);
            int y = Mathf.RoundToInt(transform.position.y);

            switch (objectsubType)
            {
                case ObjectSubType.Pedestal:
                    AudioController.Play(ShudderSound);
                    Item offer = GetOfferedItem();
                    if (offer == null)
                    {
                        return;
                    }

                    // Same rule as the vendor's identification: the truncated gold must cover the
                    // price. BuyItemYes takes the gold once the hero agrees.
                    if ((int)Main.ActiveHero.statistics.Gold.Current < GoldToGet)
                    {
                        ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>Not enough gold! " + offer.Name + " costs " + GoldToGet + " gold.<color=white>");
                        AudioController.Play("NotGood");
                        return;
                    }

                    UIInventory.instance.myPedestal = gameObject;
                    UIInventory.instance.ShowInfoBuy(offer);
                    return;

                case ObjectSubType.ClosedDoor:
                    if (ID == HIDDEN_DOOR_ID)
                    {
                        // Looks like a wall until MainActorScript finds it.
                        AudioController.Play(ShudderSound);
                        Punch();
                        return;
                    }

                    if (ID >= 1 && ID <= doorKeys.Length && !UIInventory.instance.TryUseKey(doorKeys[ID - 1]))
                    {
                        ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["key"] + " <color=orange>This door is locked. It needs a " + doorKeys[ID - 1] + ".<color=white>");
                        AudioController.Play(ShudderSound);
                        Punch();
                        return;
                    }

                    AudioController.Play(DestroyedSound);
                    Framework.CreateMapObject(ObjectType.Miscellaneous, DestroyedName, x, y);
                    return;

                default:
                    AudioController.Play(DestroyedSound);
                    // The loot is dropped while this object still stands; its replacement then
                    // takes its place on the node.
                    LootTable lootTable = GetComponent<LootTable>();
                    if (lootTable != null)
                    {
                        lootTable.DropItems(x, y);
                    }

                    if (string.IsNullOrEmpty(DestroyedName))
                    {
                        Framework.DestroyMapObject(this);
                    }
                    else
                    {
                        Framework.CreateMapObject(objectType, DestroyedName, x, y);
                    }
                    return;
            }
        }

        /// <summary>
        /// The item a pedestal sells: the one held by the ModifyBuy component that its LootTable
        /// names, as LootTable.DropItems shows it.
        /// </summary>
        private Item GetOfferedItem()
        {
            LootTable lootTable = GetComponent<LootTable>();
            if (lootTable == null)
            {
                return null;
            }

            switch (lootTable.mybuyType)
            {
                case LootTable.buyType.Weapon:
                    return GetComponent<ModifyBuyWeapon>().myItem;
                case LootTable.buyType.Armor:
                    return GetComponent<ModifyBuyArmor>().myItem;
                case LootTable.buyType.Jewel:
                    return GetComponent<ModifyBuyJewelery>().myItem;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Shakes the sprite, never the object itself: the map finds a tile's node from its
        /// transform.
        /// </summary>
        private void Punch()
        {
            if (spriteRendererRef != null && spriteRendererRef.Length > 0 && spriteRendererRef[0] != null && spriteRendererRef[0].transform != transform)
            {
                DOTween.Complete(spriteRendererRef[0].transform);
                spriteRendererRef[0].transform.DOPunchPosition(new Vector3(0.1f, 0f, 0f), 0.2f);
            }
        }

        #region Save/Load
        /// <summary>
        /// Writes "typ(name) x y | ID isSolid blocksVision emitsLight lightRadius | ". The type
        /// tag is the one Map.LoadFromText switches on, the name is the prefab to create again,
        /// and Item, Actor and GeneralObject append their own fields from '|' field 2 on.
        /// </summary>
        public string Serialize(Framework.LoadStyle loadStyle)
        {
            return SerializeHead() + SerializeFields() + " | ";
        }

        /// <summary>
        /// Serialize for a geometry tile, with the node's previouslyLit flag as the sixth word of
        /// field 1, where Map.LoadFromText reads it back.
        /// </summary>
        public string SerializeGeo(Framework.LoadStyle loadStyle, Map map)
        {
            Vector2 position = GetPosition();
            bool previouslyLit = map.GetNodeAt((int)position.x, (int)position.y).previouslyLit;
            return SerializeHead() + SerializeFields() + " " + previouslyLit + " | ";
        }

        /// <summary>
        /// Reads back field 1 of a line written by Serialize or SerializeGeo. The object was
        /// already created from the prefab and placed by Map.LoadFromText; words missing from a
        /// shorter line keep the prefab's values.
        /// </summary>
        public void Deserialize(Framework.LoadStyle loadStyle, string fileLine)
        {
            string[] fields = fileLine.Split('|');
            if (fields.Length < 2)
            {
                return;
            }

            string[] words = fields[1].Trim().Split(' ');
            int intValue;
            float floatValue;
            if (words.Length > 0 && int.TryParse(words[0], out intValue))
            {
                ID = intValue;
            }
            if (words.Length > 1)
            {
                isSolid = words[1] == bool.TrueString;
            }
            if (words.Length > 2)
            {
                blocksVision = words[2] == bool.TrueString;
            }
            if (words.Length > 3)
            {
                emitsLight = words[3] == bool.TrueString;
            }
            if (words.Length > 4 && float.TryParse(words[4], NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
            {
                lightRadius = floatValue;
            }
        }

        private string SerializeHead()
        {
            Vector2 position = GetPosition();
            return GetTypeTag() + "(" + name + ") " + (int)position.x + " " + (int)position.y + " | ";
        }

        private string SerializeFields()
        {
            return ID + " " + isSolid + " " + blocksVision + " " + emitsLight + " " + lightRadius.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An actor's node is its logical position, which its transform may still be easing
        /// toward; everything else stands where its transform is.
        /// </summary>
        private Vector2 GetPosition()
        {
            Actor actor = GetComponent<Actor>();
            if (actor != null)
            {
                return new Vector2(Mathf.RoundToInt(actor.GetPosition().x), Mathf.RoundToInt(actor.GetPosition().y));
            }

            return new Vector2(Mathf.RoundToInt(transform.position.x), Mathf.RoundToInt(transform.position.y));
        }

        private string GetTypeTag()
        {
            switch (objectType)
            {
                case ObjectType.Geometry:
                    return "geo";
                case ObjectType.Miscellaneous:
                    return "mis";
                case ObjectType.Deco:
                    return "dec";
                case ObjectType.Item:
                    return "itm";
                case ObjectType.Actor:
                    return "act";
                default:
                    return "tel";
            }
        }
        #endregion
    }
}
