using UnityEngine;
using System;

namespace Elvavel
{
    /// <summary>
    /// Base class for any object that the player can pick up, use, equip and/or discard.
    /// All items require a mapobject component on the same object.
    /// </summary>
    [AddComponentMenu("Scripts/Elvavel/Items/Item")]
    [RequireComponent(typeof(MapObject))]
    public abstract class Item: MonoBehaviour, CombatEvents
    {
        #region Variables

        /// <summary>
        /// The stat that Limitation is checked against; Nothing means no requirement.
        /// </summary>
        public enum StatLimited
        {
            Nothing,
            Strength,
            Dexterity,
            Constitution,
            Intelligence,
            Wisdom,
        }

        public enum AmmoType
        {
            Nothing,
            Arrow,
            Stone,
            Bolt,
        }

        public enum RangedType
        {
            Nothing,
            Bow,
            Slingshot,
            Scepter,
            Crossbow,
        }

        /// <summary>
        /// Stored by value in scenes and prefabs, so new entries belong at the end to keep existing
        /// assets pointing at the same type.
        /// </summary>
        public enum EquipmentType
        {
            Basic,
            Potion,
            Food,
            Armor,
            Weapon,
            Scroll,
            Jewel,
            Rune,
            Seed,
            Key
        }

        /// <summary>
        /// Stored by value like the other enums, so append new slots rather than inserting them.
        /// </summary>
        public enum EquipmentSlot
        {
            NonEquipable,
            Consumable,
            Rune,
            Head,
            Torso,
            Boots,
            MainHand,
            Offhand,
            Ring,
            Necklace,
            Cloak,
            Gauntlet,
            Ranged,
            Thrown,
        }

        public enum BehaviourOnPickUp
        {
            Normal,
            Use,
            Equip
        }

        /// <summary>
        /// Saved as its integer value by both serializers, so reordering would change the rarity of
        /// loaded items.
        /// </summary>
        public enum Rarity
        {
            Common,
            Rare,
            Epic,
            Legendary
        }

        public enum Particularity
        {
            Basic,
            Special,
            Named
        }

        /// <summary>
        /// The requirement of this item, (exmaple: 6 strengh is required to equip this item).
        /// </summary>
        public int Limitation;    //5 strength

        public StatLimited myStatLimited;   // strength

        /// <summary>
        /// Marks an item that came from a shop.
        /// </summary>
        public bool fromShop;

        [SerializeField]
        public bool is2Handed;
        /// <summary>
        /// Is the item currently indentified? Both the player and the GUI item tool tip can access this variable.
        /// </summary>
        [SerializeField]
        public bool isIdentified;

        [SerializeField]
        public bool isCursed;
        /// <summary>
        /// Saved rounded to a whole number, so any fraction is lost after a save and load.
        /// </summary>
        [SerializeField]
        public float Identification;

        /// <summary>
        /// Is the item currently stackable? Both the player and the GUI item tool tip can access this variable.
        /// </summary>
        /// 
        [SerializeField]
        public bool isStackable;

        /// <summary>
        /// The number of this item currently in the stack. Only relevant if the item is stackable.
        /// </summary>
        [SerializeField]
        public int numberStack;

        /// <summary>
        /// The weight of this item.
        /// </summary>
        [SerializeField]
        public float Weight;

        /// <summary>
        /// The minimum character level at which this item can spawn in the game.
        /// </summary>
        [SerializeField]
        public int Level;

        /// <summary>
        /// The ammunition item tied to this item, if any.
        /// </summary>
        [SerializeField]
        public Item myAmmoItem;

        [SerializeField]
        public string Name;
        [SerializeField]
        public int SlotNum;

        [SerializeField]
        public AmmoType ammoType;
        [SerializeField]
        public RangedType rangedType;

        /// <summary>
        /// How the item reacts when picked up: kept normally, used at once or equipped.
        /// </summary>
        public BehaviourOnPickUp behaviourOnPickUp;
        public EquipmentSlot equipmentSlot;
        public EquipmentType myType;

        [SerializeField]
        public Rarity myRarity;
        public Particularity myParticularity;

        /// <summary>
        /// True if Consleable items get removed after each use
        /// </summary>
        [Tooltip("How many times you are allowed to use this item")]
        public bool useCharge;

        /// <summary>
        /// Decremented on every OnUse. The decrement is not clamped, so it can go below zero.
        /// </summary>
        [SerializeField]
        public int usageCount;

        public Actor missile;

        public TELNODOR.attackElement AttackElement;

        public Statistics statistics;

        /// <summary>
        /// Set through SetOwner; null while the item lies on the map.
        /// </summary>
        protected Actor owner;
        /// <summary>
        /// Cached lazily by GetMapObject so the component lookup runs at most once while it stays
        /// valid.
        /// </summary>
        private MapObject mapObjectRef;

        /// <summary>
        /// True if randomized already
        /// </summary>
        [SerializeField]
        public bool randomized;
        #endregion

        #region Protected Variables
        #region Public Properties
        /// <summary>
        /// The position this object wants to be interpolated to.
        /// NOTE: This may not actually be the position the object is currently in.
        /// This fixes any issue that may occur with two objects being on the
        /// same destination at the same time and both passing the 3x3 check or similiar.
        /// They are considered in the same position on the map but are really not.
        /// REMEMBER TO UPDATE THIS VALUE WHEN THE OBJECT MOVES!
        /// </summary>
        private Vector2 Destination { get; set; }
        #endregion
        #endregion

        #region Functions
        /// <summary>
        /// Initialize our Destination point.
        /// </summary>
        private void Awake()
        {
            // Starts Destination at the placed position so GetPosition is valid before SetPosition
            // is ever called.
            Destination = transform.position;
        }

        /// <summary>
        /// Returns the owner of this item. Null if the item has no owner.
        /// </summary>
        /// <returns></returns>
        public Actor GetOwner()
        {
            return owner;
        }

        /// <summary>
        /// Set Owner
        /// </summary>
        /// <param name="owner"></param>
        public void SetOwner(Actor owner)
        {
            // A null owner clears the field but leaves the transform parent as it was.
            this.owner = owner;
            if (this.owner != null)
            {
                // Parenting to the owner makes the item move with the actor.
                this.transform.SetParent(owner.transform);
            }
        }

        /// <summary>
        /// Gets the mapobject attached (needed to move around the item on the map)
        /// </summary>
        /// <returns></returns>
        public MapObject GetMapObject()
        {
            // Fetches the component on first use because Serialize or Deserialize may run before
            // anything else has touched it.
            if (mapObjectRef == null)
                mapObjectRef = GetComponent<MapObject>();

            return mapObjectRef;
        }

        /// <summary>
        /// Called when this item is used.
        /// </summary>
        public virtual void OnUse()
        {
            // Every item spends one use here, whatever its type; subclasses call this before their
            // own effect.
            this.usageCount--;
            // Only potions, food and scrolls play a sound; every other type is silent.
            switch (myType)
            {
                case EquipmentType.Potion:
                    AudioController.Play("Drink");
                    break;

                case EquipmentType.Food:
                    AudioController.Play("Eat");
                    break;

                case EquipmentType.Scroll:
                    AudioController.Play("Read");
                    break;
            }
        }

        /// <summary>
        /// Called when the item is equipped.
        /// </summary>
        public virtual void OnEquip()
        {
        }

        /// <summary>
        /// Returns a copy of the item statistics.
        /// </summary>
        /// <returns>Copy of the item statistics.</returns>
        public Statistics GetTotalStatistics()
        {
            // make a new instance
            Statistics statistics = new Statistics();

            // set it
            statistics.Set(this.statistics);

            // The caller gets a new instance, so changing it leaves this item's statistics
            // untouched.
            return statistics;
        }

        #region CombatEvents

        /// <summary>
        /// Called when another actor on the battlefield dies.
        /// </summary>
        /// <param name="deadActor">Actor that died.</param>
        /// <param name="killingActor">Actor that killed the victim.</param>
        public virtual void OnDeath(Actor deadActor, Actor killingActor)
        {
        }

        /// <summary>
        /// Called when an actor kills another actor.
        /// </summary>
        /// <param name="killingActor">Actor getting the kill.</param>
        /// <param name="deadActor">Actor that died.</param>
        public virtual void OnKill(Actor killingActor, Actor deadActor)
        {
        }

        /// <summary>
        /// Called when an actor levels up.
        /// </summary>
        /// <param name="actor">Actor that leveled up.</param>
        public virtual void OnLevelUp(Actor actor)
        {
        }

        /// <summary>
        /// Called when an actor gives a critical hit to another actor.
        /// </summary>
        /// <param name="attackingActor">Actor that gave the critical hit.</param>
        /// <param name="defendingActor">received the critical hit.</param>
        public virtual void OnCritical(Actor attackingActor, Actor defendingActor)
        {
        }

        /// <summary>
        /// Called when an actor evades anotheactor.
        /// </summary>
        /// <param name="evadingActor">Actor evading.</param>
        /// <param name="evadedActor">Actor that attacked.</param>
        public virtual void OnEvade(Actor evadingActor, Actor evadedActor)
        {
        }

        /// <summary>
        /// Called when an actor misses another actor.
        /// </summary>
        /// <param name="missingActor">Actor that missed.</param>
        /// <param name="missedActor">Actor that was attacked.</param>
        public virtual void OnMiss(Actor missingActor, Actor missedActor)
        {
        }

        /// <summary>
        /// Called when an actor emits a magic blast.
        /// </summary>
        /// <param name="actorThatGaveDamage">Actor that emitted the magic blast (self).</param>
        /// <param name="damageAmount">Amount of damage given.</param>
        public virtual void OnMagicBlast(Actor actorThatGaveDamage, float damageAmount)
        {
        }

        /// <summary>
        /// Called when an actor deals drain life damage.
        /// </summary>
        /// <param name="actorThatGaveDamage">Actor that dealt the drain life (self).</param>
        /// <param name="damageAmount">Amount of damage given.</param>
        public virtual void OnDrainLife(Actor actorThatGaveDamage, float damageAmount)
        {
        }

        /// <summary>
        /// Called when our user dealt damage to another target.
        /// </summary>
        /// <param name="actorThatGaveDamage"></param>
        /// <param name="actorThatTookDamage"></param>
        /// <param name="damageAmount"></param>
        public virtual void OnDamageGiven(Actor actorThatGaveDamage, Actor actorThatTookDamage, float damageAmount)
        {
        }

        /// <summary>
        /// Called when our user takes damage.
        /// </summary>
        /// <param name="actorThatTookDamage">Actor that took the hit (self).</param>
        /// <param name="actorThatGaveDamage">Actor that gave the hit.</param>
        /// <param name="damageAmount">Amount of damage given.</param>
        public virtual void OnDamageTaken(Actor actorThatTookDamage, Actor actorThatGaveDamage, float damageAmount)
        {
        }

        /// <summary>
        /// Called before an actor gives experience to another actor.
        /// </summary>
        /// <param name="actor">Actor that is about to earn experience.</param>
        /// <param name="experienceToGain">Base experience to gain.</param>
        public virtual void OnExperienceToGain(Actor actor, ref float experienceToGain)
        {
        }

        /// <summary>
        /// Called when an actor gains experience.
        /// </summary>
        /// <param name="actor">Actor gaining experience.</param>
        /// <param name="experienceGained">Amount experience being gaining.</param>
        public virtual void OnExperienceGained(Actor actor, float experienceGained)
        {
        }
        #endregion
        #region Position
        /// <summary>
        /// Sets the position to move the actor to.
        /// This is necessary so that we don't overwrite the original vector.
        /// </summary>
        /// <param name="position"></param>
        public void SetPosition(Vector2 position)
        {
            // save the position
            Destination = position;

            // go to it immediately
            transform.position = position;
        }

        /// <summary>
        /// Returns where the actor wants to move to.
        /// </summary>
        /// <returns>MapObject position object.</returns>
        public Vector2 GetPosition()
        {
            return Destination;
        }
        #endregion

        #region Save/Load
        /// <summary>
        /// Produces one '|' separated line after the MapObject data. The field order must match
        /// Deserialize, which expects fields 0 and 1 to come from the MapObject part and SlotNum at
        /// index 2.
        /// </summary>
        public string Serialize(Framework.LoadStyle loadStyle)
        {
            string data = GetMapObject().Serialize(loadStyle);
            data += SlotNum + " | ";
            data += isIdentified + " | ";
            data += isCursed + " | ";
            // Rounded because Deserialize parses an integer; 2.6 is saved as 3.
            data += Mathf.RoundToInt(Identification) + " | ";
            data += numberStack + " | ";
            data += Level + " | ";
            // Enums are written as integers and cast back on load.
            data += (int)myRarity + " | ";
            
            // Deserialize reads the statistics from index 9 alone, so this text must form exactly
            // one field ending in its own separator, or every later index shifts.
            data += statistics.Serialize(loadStyle);
            data += usageCount + " | ";
            data += randomized + " | ";
            
            // Last field, index 12 on load.
            data += (int)AttackElement + " | ";

            return data;
        }


        /// <summary>
        /// Same fields as Serialize but separated by '$' and with no MapObject prefix, so
        /// DeserializeInventory reads from index 0.
        /// </summary>
        public string SerializeInventory(Framework.LoadStyle loadStyle)
        {
            string data=string.Empty;
            data += SlotNum + " $ ";
            data += isIdentified + " $ ";
            data += isCursed + " $ ";
            data += Mathf.RoundToInt(Identification) + " $ ";
            data += numberStack + " $ ";
            data += Level + " $ ";
            data += (int)myRarity + " $ ";
            
            // Has to take up exactly one '$' field, index 7 on load.
            data += statistics.SerializeInv(loadStyle);
            data += usageCount + " $ ";
            data += randomized + " $ ";

            data += (int)AttackElement + " $ ";

            return data;
        }
      
        /// <summary>
        /// The line is split on '|'. Indices 0 and 1 belong to the MapObject data, and a line with
        /// fewer than 13 fields throws an index error.
        /// </summary>
        public void Deserialize(Framework.LoadStyle loadStyle, string fileLine,Map mapBeingLoaded)
        {
            GetMapObject().Deserialize(loadStyle, fileLine);
            
            string[] data = fileLine.Split('|');

            for (int i = 0; i < data.Length; i++)
            {
                // Trimming removes the spaces that Serialize puts around each separator.
                data[i] = data[i].Trim();
            }

            SlotNum = Main.IntParseFast(data[2]);
            // bool.ToString gives "True" or "False"; any other text loads as false.
            if (data[3] == "True")
            {
                this.isIdentified = true;
            }
            else
            {
                this.isIdentified = false;
            }

            if (data[4] == "True")
            {
                this.isCursed = true;
            }
            else
            {
                this.isCursed = false;
            }
            // Stored as an integer, so the loaded value is always whole.
            this.Identification = Main.IntParseFast(data[5]);
            this.numberStack = Main.IntParseFast(data[6]);
            this.Level = Main.IntParseFast(data[7]);
            this.myRarity = (Rarity)Main.IntParseFast(data[8]);

            // Only persistent saves restore statistics; any other load style keeps the values
            // already on the item.
            if (loadStyle == Framework.LoadStyle.PersistentPath)
            {
                this.statistics.Deserialize(loadStyle, data[9]);
            }

       
            this.usageCount = Main.IntParseFast(data[10]);
            if (data[11]=="True")
            {
                this.randomized= true;
            }
            else
            {
                this.randomized= false;;
            }

            //retrocompatibilità
            AttackElement =(TELNODOR.attackElement)Main.IntParseFast(data[12]);

            // Values above 20 from older saves fall back to Basic instead of an undefined element.
            if ((int)AttackElement>20)
            {
                AttackElement = TELNODOR.attackElement.Basic;
            }
        }
        /// <summary>
        /// Reads the '$' format written by SerializeInventory. A line with fewer than 11 fields
        /// throws an index error.
        /// </summary>
        public void DeserializeInventory(Framework.LoadStyle loadStyle, string fileLine)
        {
            string[] data = fileLine.Split('$');

            for (int i = 0; i < data.Length; i++)
            {
                data[i] = data[i].Trim();
            }

            SlotNum = Main.IntParseFast(data[0]);
            if (data[1] == "True")
            {
                this.isIdentified = true;
            }
            else
            {
                this.isIdentified = false;
            }

            if (data[2] == "True")
            {
                this.isCursed = true;
            }
            else
            {
                this.isCursed = false;
            }
            this.Identification = Main.IntParseFast(data[3]);
            this.numberStack = Main.IntParseFast(data[4]);
            this.Level = Main.IntParseFast(data[5]);
            this.myRarity = (Rarity)Main.IntParseFast(data[6]);
            // As in Deserialize, statistics are restored only for persistent saves.
            if (loadStyle == Framework.LoadStyle.PersistentPath)
            {
                this.statistics.Deserialize(loadStyle, data[7]);
            }
          
            this.usageCount = Main.IntParseFast(data[8]);
            if (data[9] == "True")
            {
                this.randomized = true;
            }
            else
            {
                this.randomized = false; ;
            }

            //retrocompatibilità
            AttackElement = (TELNODOR.attackElement)Main.IntParseFast(data[10]);

            // Values above 20 from older saves fall back to Basic.
            if ((int)AttackElement > 20)
            {
                AttackElement = TELNODOR.attackElement.Basic;
            }
        }

      #endregion  
      #endregion
    }
}
