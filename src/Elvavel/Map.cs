/*
 * Keeps a width-by-height grid of MapNode cells and the game objects placed on it, and handles
 * placing, moving, lighting, turn stepping and text save/load for that grid. Actors and items are
 * stored in per-node lists and also in dictionaries keyed by GameObject instance ID. Geometry,
 * miscellaneous, deco and general objects hold one slot per node, and registering a new one
 * replaces the old one. The nodes array is null until Initialize runs, so Initialize or one of the
 * LoadFromText overloads must come before any grid access. UpdateLights clears node visibility and
 * then recolours every node. SimulateTurn runs the turn system and then acts on the actors that
 * DestroyMapObject queued.
 */
namespace Elvavel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using TELNODOR;
    using Elvavel;
 
    [AddComponentMenu("Scripts/Elvavel/Map/Map")]
    public class Map : MonoBehaviour
    {
        /// <summary>
        /// Takes no arguments. SimulateTurn sets delegateOnTurnEnd to null before each turn, so a
        /// handler fires only if it is attached during that turn's Perform call.
        /// </summary>
        public delegate void OnTurnEnd();

        /// <summary>
        /// The grid is sized from width and height only when Initialize runs. The loops over nodes
        /// and IsPositionOutOfBound rely on these values matching the array's dimensions.
        /// </summary>
        [Tooltip("The number of horizontal nodes of this Map.")]
        public int width;

        [Tooltip("The number of vertical nodes of this Map.")]
        public int height;

        /// <summary>
        /// SimulateTurn overwrites this from turnBasedSystem.Perform every turn, and sets it to
        /// MainActorDestroyed when the main actor is removed or the game is over.
        /// </summary>
        [HideInInspector]
        public TurnBasedSystem.TurnState turnState;

        /// <summary>
        /// When true, UpdateLights marks every node visible in white with factor 1 and skips all
        /// per-light visibility work.
        /// </summary>
        [Tooltip("if true, every node of this map will be lit up, regardless of visibility.")]
        public bool providesSunLight;

        /// <summary>
        /// SaveToText writes it and both LoadFromText overloads read it back. Nothing else in this
        /// class reads it.
        /// </summary>
        public bool hideUnlitActors;

        /// <summary>
        /// UpdateLights scales every light radius by 1 - visionReduction / 100. For example, 25
        /// gives a factor of 0.75, so a radius of 8 becomes 6, and 100 shrinks every radius to 0.
        /// </summary>
        [Range(0f, 100f)]
        [Tooltip("Decreases the strength of all light-sources. Think of this as how 'foggy' you want the map to be. Value is ignored when 'providesSunLight' is true")]
        public int visionReduction;

        /// <summary>
        /// Saved and loaded as one line of four space-separated floats in r g b a order, the same
        /// as unknownColor.
        /// </summary>
        [Tooltip("The color of a map node when it is lit up.")]
        public Color ambientColor = Color.gray;

        public Color unknownColor = Color.black;

        /// <summary>
        /// Indexed [x, y]. It is null until Initialize and set back to null by Destroy.
        /// </summary>
        private MapNode[,] nodes;

        /// <summary>
        /// Awake gives this system a reference back to this map.
        /// </summary>
        public TurnBasedSystem turnBasedSystem = new TurnBasedSystem();

        /// <summary>
        /// RegisterMapObject adds an object here only when it emits light and is the main actor.
        /// Each entry's list index is passed to FOV.ComputeVisibility.
        /// </summary>
        public List<MapObject> lightSources = new List<MapObject>();

        /// <summary>
        /// Keyed by GameObject.GetInstanceID(). Registering the same GameObject twice throws, and
        /// removal uses the same key.
        /// </summary>
        public Dictionary<int, Actor> registeredActorsRef = new Dictionary<int, Actor>();

        public Dictionary<int, Item> registeredItemsRef = new Dictionary<int, Item>();

        /// <summary>
        /// DestroyMapObject fills this while the framework is running the game. SimulateTurn drains
        /// it after the turn has been performed and then clears it.
        /// </summary>
        public List<Actor> actorsToRemove = new List<Actor>();

        private bool[,] geom;

        public OnTurnEnd delegateOnTurnEnd;

        /// <summary>
        /// Runs on Unity's Awake, so the turn system holds its map reference before any turn is
        /// simulated.
        /// </summary>
        private void Awake()
        {
            this.turnBasedSystem.SetMapRef(this);
        }

        /// <summary>
        /// Builds a fresh MapNode for every cell. It replaces any previous grid without calling
        /// Destroy on the old nodes and leaves the registration dictionaries as they are.
        /// </summary>
        public void Initialize()
        {
            this.nodes = new MapNode[this.width, this.height];
            for (int i = 0; i < this.width; i++)
            {
                for (int j = 0; j < this.height; j++)
                {
                    this.nodes[i, j] = new MapNode();
                }
            }
        }

        /// <summary>
        /// Copies the display and lighting settings and then builds the grid. hideUnlitActors is
        /// not set by this overload.
        /// </summary>
        public void Initialize(int width, int height, bool providesSunLight, int visionReduction, Color ambientColor, Color unknownColor)
        {
            this.width = width;
            this.height = height;
            this.providesSunLight = providesSunLight;
            this.visionReduction = visionReduction;
            this.ambientColor = ambientColor;
            this.unknownColor = unknownColor;
            this.Initialize();
        }

        /// <summary>
        /// Calls Destroy on every node, drops the grid and all registrations, then destroys this
        /// map's own GameObject. Calling it again after nodes has been set to null would throw on
        /// the first node access.
        /// </summary>
        public void Destroy()
        {
            for (int i = 0; i < this.width; i++)
            {
                for (int j = 0; j < this.height; j++)
                {
                    this.nodes[i, j].Destroy();
                }
            }
            this.nodes = null;
            this.registeredActorsRef.Clear();
            this.registeredItemsRef.Clear();
            this.lightSources.Clear();
            UnityEngine.Object.Destroy(base.gameObject);
        }

        /// <summary>
        /// Sends every registered actor and item through DestroyMapObject, which destroys items at
        /// once and, during the game, only queues actors. The dictionaries are cleared after each
        /// loop rather than inside it, because a Dictionary cannot be modified while it is being
        /// enumerated. The nodes array is kept, so the grid stays usable without calling Initialize
        /// again.
        /// </summary>
        public void Clear()
        {
            foreach (KeyValuePair<int, Actor> actorEntry in this.registeredActorsRef)
            {
                this.DestroyMapObject(actorEntry.Value.GetMapObject());
            }
            this.registeredActorsRef.Clear();
            foreach (KeyValuePair<int, Item> itemEntry in this.registeredItemsRef)
            {
                this.DestroyMapObject(itemEntry.Value.GetMapObject());
            }
            this.registeredItemsRef.Clear();
            this.lightSources.Clear();
            for (int i = 0; i < this.width; i++)
            {
                for (int j = 0; j < this.height; j++)
                {
                    this.nodes[i, j].Destroy();
                }
            }
        }

        /// <summary>
        /// Throws for an out-of-bounds position. Otherwise it activates the object, parents it to
        /// the map and puts it at world position (x, y, 0). RemoveMapObject later finds tile-type
        /// objects through transform.position, so this placement has to happen before the object
        /// goes into a node.
        /// </summary>
        public void RegisterMapObject(MapObject obj, int x, int y)
        {
            if (this.IsPositionOutOfBound(x, y))
                throw new Exception("Attempted to register a map object to an invalid position. " + obj.name + " x: " + x + " y: " + y);

            obj.gameObject.SetActive(true);
            obj.transform.SetParent(base.transform);
            obj.transform.position = new Vector3(x, y, 0f);

            // Only the main actor can become a light source. Other light-emitting objects are
            // placed but never added to lightSources.
            var actor = obj.gameObject.GetComponent<Actor>();
            bool isMainActor = false;
            if (actor != null)
            {
                if (actor.isTheMainActor)
                {
                    isMainActor = true;
                }
            }
            
            if (obj.emitsLight && isMainActor)
            {
                this.lightSources.Add(obj);
            }

            // Single-slot types evict the current occupant first. RemoveMapObject deactivates and
            // unparents the old object and clears its node slot, but does not destroy it.
            switch (obj.objectType)
            {
                case MapObject.ObjectType.Geometry:
                    var tmp = this.GetNodeAt(x, y).geometry;
                    if (tmp != null)
                    {
                        // RemoveMapObject finds the node from tmp's own transform position, which
                        // is this same (x, y) cell.
                        RemoveMapObject(tmp);
                    }                    
                    this.GetNodeAt(x, y).AddGeometryTile(obj);
                    break;
                case MapObject.ObjectType.Miscellaneous:
                    var tmp1 = this.GetNodeAt(x, y).miscellaneous;
                    if (tmp1 != null)
                    {
                        RemoveMapObject(tmp1);
                    }
                    
                    this.GetNodeAt(x, y).AddMiscellaneousTile(obj);
                    break;
                case MapObject.ObjectType.Deco:
                    var tmp2 = this.GetNodeAt(x, y).deco;
                    if (tmp2 != null)
                    {
                        RemoveMapObject(tmp2);
                    }  

                    this.GetNodeAt(x, y).AddDecoTile(obj);
                    break;
                // An item is added to the dictionary and the node, then serialized with the
                // PersistentPath style. A second registration of the same GameObject throws before
                // any of this happens.
                case MapObject.ObjectType.Item:
                    Item newItem = obj.GetComponent<Item>();
                    if (this.registeredItemsRef.ContainsKey(obj.gameObject.GetInstanceID()))
                    {
                        throw new Exception("Attempted to register an Item that is already registered. " + obj.name + " X: " + x + " Y: " + y);
                    }

                    this.registeredItemsRef.Add(obj.gameObject.GetInstanceID(), newItem);
                    this.GetNodeAt(x, y).AddItem(obj.GetComponent<Item>());
                    newItem.Serialize(Framework.LoadStyle.PersistentPath);
                    break;
                // Actors go into a per-node list, so several can share a cell. Registering the
                // main actor also makes it Framework.MainActor and Main.ActiveHero.
                case MapObject.ObjectType.Actor:
                    Actor newActor = obj.GetComponent<Actor>();
                    if (this.registeredActorsRef.ContainsKey(obj.gameObject.GetInstanceID()))
                    {
                        throw new Exception("Attempted to register an Actor that is already registered. " + obj.name + " X: " + x + " Y: " + y);
                    }
                    

                    if (newActor.isTheMainActor)
                    {
                        Framework.MainActor = newActor;
                        Main.ActiveHero = newActor;
                    }

                    this.registeredActorsRef.Add(obj.gameObject.GetInstanceID(), newActor);

                    this.GetNodeAt(x, y).AddActor(newActor);
                    // The grid position stored here is what RemoveMapObject and the move methods
                    // use to find the actor's current node.
                    newActor.SetPosition(new Vector2(x, y));
                    break;
                // The evicted occupant is reached through its MapObject, because the node slot
                // holds a GeneralObject component.
                case MapObject.ObjectType.GeneralObject:
                    var tmp3 = this.GetNodeAt(x, y).generalObj;
                    if (tmp3 != null)
                    {
                        RemoveMapObject(tmp3.GetMapObject());
                    }

                    this.GetNodeAt(x, y).AddGeneralObject(obj.GetComponent<GeneralObject>());
                    break;
                // Any other object type is only activated, parented and positioned. It is not
                // stored in a node.
                default:
                    break;
            }
        }

        /// <summary>
        /// The visibility condition reduces to: not the main actor, or the game state is not
        /// GameOver. In that GameOver case the main actor stays active and parented, but the switch
        /// below still unregisters it and takes it off its node.
        /// </summary>
        public void RemoveMapObject(MapObject obj)
        {
            if (obj.gameObject.GetComponent<Actor>() != null)
            {
                if ((!obj.gameObject.GetComponent<Actor>().isTheMainActor) || (obj.gameObject.GetComponent<Actor>().isTheMainActor && GameState.GameOver != Main.MyState))
                {
                    obj.gameObject.SetActive(false);
                    obj.gameObject.transform.SetParent(null);
                    this.lightSources.Remove(obj);
                }
            }
            else
            {
                obj.gameObject.SetActive(false);
                obj.gameObject.transform.SetParent(null);
                this.lightSources.Remove(obj);
            }


            // Tile-type slots are found by casting the transform position to int.
            // RegisterMapObject sets that position to whole numbers. Actors are found through
            // GetPosition instead.
            switch (obj.objectType)
            {
                case MapObject.ObjectType.Geometry:
                    this.GetNodeAt((int)obj.transform.position.x, (int)obj.transform.position.y).RemoveGeometryTile();
                    break;
                case MapObject.ObjectType.Miscellaneous:
                    this.GetNodeAt((int)obj.transform.position.x, (int)obj.transform.position.y).RemoveMiscellaneousTile();
                    break;
                case MapObject.ObjectType.Deco:
                    this.GetNodeAt((int)obj.transform.position.x, (int)obj.transform.position.y).RemoveDecoTile();
                    break;
                case MapObject.ObjectType.Item:
                    Item item = obj.GetComponent<Item>();
                    // An unregistered item is logged and the method returns before any node is
                    // touched. Dictionary.Remove on a missing key simply returns false.
                    if (!this.registeredItemsRef.ContainsKey(obj.gameObject.GetInstanceID()))
                    {
                        Debug.Log("Attempted to remove item that isn't registered: " + obj.name + " pos: ");
                        this.registeredItemsRef.Remove(obj.gameObject.GetInstanceID());
                        return;
                    }

                    this.registeredItemsRef.Remove(obj.gameObject.GetInstanceID());
                    this.GetNodeAt((int)item.transform.position.x, (int)item.transform.position.y).RemoveItem(item);
                    break;
                case MapObject.ObjectType.Actor:
                    Actor actor = obj.GetComponent<Actor>();
                    // An unregistered actor is ignored silently, and its node list is not touched.
                    if (!this.registeredActorsRef.ContainsKey(obj.gameObject.GetInstanceID()))
                    {
                        return;
                    }

                    this.registeredActorsRef.Remove(obj.gameObject.GetInstanceID());
                    this.GetNodeAt((int)actor.GetPosition().x, (int)actor.GetPosition().y).RemoveActor(actor);
                    break;
                case MapObject.ObjectType.GeneralObject:
                    this.GetNodeAt((int)obj.transform.position.x, (int)obj.transform.position.y).RemoveGeneralObject();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Nothing here removes the object from its node or from the dictionaries; Clear and
        /// RemoveMapObject do that separately. Unity's Object.Destroy takes effect at the end of
        /// the current frame.
        /// </summary>
        public void DestroyMapObject(MapObject obj)
        {
            switch (obj.objectType)
            {
                case MapObject.ObjectType.Item:
                    UnityEngine.Object.Destroy(obj.gameObject);
                    break;
                case MapObject.ObjectType.Actor:
                    // During the game, actors are queued, and SimulateTurn later destroys them,
                    // lets BlitToDie play, or handles the main actor's removal. In the map editor
                    // they are destroyed immediately. In any other task nothing happens.
                    if (Framework.instance.task == Framework.Task.Game)
                    {
                        this.actorsToRemove.Add(obj.GetComponent<Actor>());
                        return;
                    }
                    
                    if (Framework.instance.task == Framework.Task.MapEditor)
                    {
                        UnityEngine.Object.Destroy(obj.gameObject);
                        return;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns false for out-of-bounds cells instead of throwing, so callers can probe
        /// neighbouring cells at the map edge freely. The ignore flags are passed straight through
        /// to the node.
        /// </summary>
        public bool IsNodeWalkable(int x, int y, bool ignoreActors = false, bool ignoreMiscellaneous = false, bool ignoreGeneralObject = false, bool ignoreNotVisible = false)
        {
            if (this.IsPositionOutOfBound(x, y))
            {
                return false;
            }

            return this.GetNodeAt(x, y).IsWalkable(ignoreActors, ignoreMiscellaneous, ignoreGeneralObject, ignoreNotVisible);
        }

        /// <summary>
        /// Like IsNodeWalkable, this treats positions off the grid as empty instead of throwing.
        /// </summary>
        public bool IsActorAt(int x, int y)
        {
            if (this.IsPositionOutOfBound(x, y))
            {
                return false;
            }

            return this.GetNodeAt(x, y).GetActorCount() > 0;
        }

        /// <summary>
        /// Has no bounds guard of its own, so an out-of-bounds position throws from GetNodeAt.
        /// </summary>
        public List<Actor> GetActorsAt(int x, int y)
        {
            return this.GetNodeAt(x, y).GetActors();
        }

        /// <summary>
        /// Returns null for empty or out-of-bounds cells. Otherwise it picks the first Monster in
        /// the node's list, or falls back to the actor at index 0. For example, a cell holding
        /// [player, monster] returns the monster.
        /// </summary>
        public Actor GetActorAt(int x, int y)
        {
            if (!this.IsActorAt(x, y))
            {
                return null;
            }

            int actorCount = this.GetNodeAt(x, y).GetActorCount();
            if (actorCount > 0)
            {
                for (int i = 0; i < actorCount; i++)
                {
                    if (this.GetNodeAt(x, y).GetActor(i).actorType == TELNODOR.ActorType.Monster)
                    {
                        return this.GetNodeAt(x, y).GetActor(i);
                    }
                }
            }

            return this.GetNodeAt(x, y).GetActor(0);
        }

        /// <summary>
        /// Unlike IsActorAt, this throws for an out-of-bounds position.
        /// </summary>
        public Item GetItemAt(int x, int y)
        {
            if (this.IsPositionOutOfBound(x, y))
            {
                throw new Exception("Attempted to access an out-of-bounds Node. X: " + x + " Y: " + y);
            }
            
            return this.GetNodeAt(x, y).GetItem();
        }

        /// <summary>
        /// Every grid read except the bulk loops, the area queries and the load code's
        /// previouslyLit writes goes through this bounds check, which throws on cells outside the
        /// grid.
        /// </summary>
        public MapNode GetNodeAt(int x, int y)
        {
            if (this.IsPositionOutOfBound(x, y))
            {
                throw new Exception("Attempted to access an out-of-bounds Node. X: " + x + " Y: " + y);
            }

            return this.nodes[x, y];
        }

        /// <summary>
        /// Checks the destination and that the actor really is in the node at its stored position.
        /// If that stored position is itself off the grid, GetNodeAt throws before the containment
        /// check runs. Only the node lists and the destination change here; the transform is left
        /// to whatever acts on SetDestination.
        /// </summary>
        public void MoveActorTo(Actor actor, int destX, int destY)
        {
            if (this.IsPositionOutOfBound(destX, destY))
            {
                throw new Exception("Attempted to move an actor out of bounds: (X: " + destX + " Y: " + destY + ")");
            }

            MapNode nodeAt = this.GetNodeAt((int)actor.GetPosition().x, (int)actor.GetPosition().y);
            if (nodeAt == null || !nodeAt.ContainsActor(actor))
            {
                throw new Exception("Attempted to move unregistered actor: " + actor);
            }

            nodeAt.RemoveActor(actor);
            this.GetNodeAt(destX, destY).AddActor(actor);
            actor.SetDestination(new Vector2(destX, destY));
        }

        /// <summary>
        /// Same checks and node update as MoveActorTo, but the transform is also snapped to the
        /// destination at once.
        /// </summary>
        public void InstaMoveActorTo(Actor actor, int destX, int destY)
        {
            if (this.IsPositionOutOfBound(destX, destY))
            {
                throw new Exception("Attempted to move an actor out of bounds: (X: " + destX + " Y: " + destY + ")");
            }

            MapNode nodeAt = this.GetNodeAt((int)actor.GetPosition().x, (int)actor.GetPosition().y);
            if (nodeAt == null || !nodeAt.ContainsActor(actor))
            {
                throw new Exception("Attempted to move unregistered actor: " + actor);
            }

            nodeAt.RemoveActor(actor);
            this.GetNodeAt(destX, destY).AddActor(actor);
            actor.gameObject.transform.position = new Vector3(destX, destY, 0f);
            actor.SetDestination(new Vector2(destX, destY));
        }

        /// <summary>
        /// Has no bounds or containment checks of its own. For example, an actor at (3, 4) with
        /// offset (1, -1) goes to (4, 3), and an off-grid destination makes GetNodeAt throw.
        /// </summary>
        public void MoveActorRelative(Actor actor, int offsetX, int offsetY)
        {
            int destX = (int)actor.GetPosition().x + offsetX;
            int destY = (int)actor.GetPosition().y + offsetY;
            this.GetNodeAt((int)actor.GetPosition().x, (int)actor.GetPosition().y).RemoveActor(actor);
            this.GetNodeAt(destX, destY).AddActor(actor);
            actor.SetDestination(new Vector2(destX, destY));
        }

        /// <summary>
        /// Valid cells run from 0 to width-1 and from 0 to height-1. With width 10, x = 10 is out
        /// of bounds.
        /// </summary>
        public bool IsPositionOutOfBound(int x, int y)
        {
            return x < 0 || y < 0 || x >= this.width || y >= this.height;
        }

        /// <summary>
        /// Every node is marked non-visible first, so no visibility carries over from the previous
        /// call before any light is applied.
        /// </summary>
        public void UpdateLights()
        {
            for (int i = 0; i < this.width; i++)
            {
                for (int j = 0; j < this.height; j++)
                {
                    this.nodes[i, j].MarkAsNonVisible();
                }
            }

            if (this.providesSunLight)
            {
                for (int i = 0; i < this.width; i++)
                {
                    for (int j = 0; j < this.height; j++)
                    {
                        this.nodes[i, j].MarkAsVisible(0, Color.white, 1f);
                        this.nodes[i, j].ApplyColor();
                    }
                }
            }
            else
            {
                // Dividing by 100f keeps the integer visionReduction from being truncated to 0 by
                // integer division.
                float radiusFactor = 1f - this.visionReduction / 100f;
                for (int i = 0; i < this.lightSources.Count; i++)
                {
                    float lightRadius = this.lightSources[i].lightRadius * radiusFactor;
                    // An actor light source is measured from its grid position, and any other
                    // light source from its transform position.
                    Actor actor = this.lightSources[i].GetComponent<Actor>();
                    Color lightColor = this.lightSources[i].lightColor;
                    if (actor == null)
                    {
                        FOV.ComputeVisibility(ref this.nodes, this.lightSources[i].transform.position, lightRadius, lightColor, i);
                    }
                    else
                    {
                        FOV.ComputeVisibility(ref this.nodes, actor.GetPosition(), lightRadius, lightColor, i);
                    }
                }

                // Colours are applied only after every light source has marked its nodes.
                for (int i = 0; i < this.width; i++)
                {
                    for (int j2 = 0; j2 < this.height; j2++)
                    {
                        this.nodes[i, j2].ApplyColor();
                    }
                }
                
            }
        }

        /// <summary>
        /// Checks every offset within r on both axes and keeps those with x²+y² &lt;= r², leaving
        /// out the centre cell. With r = 1 that is the 4 orthogonal neighbours, and with r = 2 it
        /// is 12 cells. A negative r gives an empty list. Only the first actor in each node is
        /// considered, and the faction filter is tested against that actor alone. Faction Unknown
        /// means no filter.
        /// </summary>
        public List<Actor> GetActorsWithinCircle(int centerX, int centerY, int r, Actor.Faction desiredFaction = Actor.Faction.Unknown)
        {
            Dictionary<Vector2, Actor> tmp = new Dictionary<Vector2, Actor>();
            for (int x = -r; x <= r; x++)
            {
                for (int y = -r; y <= r; y++)
                {
                    if (x == 0 && y == 0)
                        continue;

                    // Integer arithmetic, so for example an offset of (1, 1) with r = 1 gives 2 >
                    // 1 and is excluded.
                    if ((x * x) + (y * y) <= r * r)
                    {
                        if ((centerX + x) < this.width && (centerX + x) >= 0 &&
                            (centerY + y) < this.height && (centerY + y) >= 0 &&
                            !tmp.ContainsKey(new Vector2(centerX + x, centerY + y)) && this.nodes[centerX + x, centerY + y].GetActorCount() > 0)
                        {
                            if (desiredFaction == Actor.Faction.Unknown)
                            {
                                tmp.Add(new Vector2(centerX + x, centerY + y), this.nodes[centerX + x, centerY + y].GetActor(0));
                                continue;
                            }

                            if (this.nodes[centerX + x, centerY + y].GetActor(0).faction == desiredFaction)
                            {
                                tmp.Add(new Vector2(centerX + x, centerY + y), this.nodes[centerX + x, centerY + y].GetActor(0));
                            }
                        }
                    }
                }
            }

            // Results are collected by position, so each cell contributes at most one actor.
            List<Actor> actorsInList = new List<Actor>();
            foreach (KeyValuePair<Vector2, Actor> a in tmp)
            {
                actorsInList.Add(a.Value);
            }

            return actorsInList;
        }

        /// <summary>
        /// Square (Chebyshev) version of GetActorsWithinCircle: every cell within radius on both
        /// axes, centre excluded. For example, radius 1 checks the 8 surrounding cells. The same
        /// first-actor and faction rules apply.
        /// </summary>
        public List<Actor> GetActorsWithinSquare(int centerX, int centerY, int radius, Actor.Faction desiredFaction = Actor.Faction.Unknown)
        {
            Dictionary<Vector2, Actor> tmp = new Dictionary<Vector2, Actor>();
            for (int x = -radius; x <= radius; x++)
            {
                for (int y = -radius; y <= radius; y++)
                {
                    if (x == 0 && y == 0)
                        continue;

                    if ((centerX + x) < this.width && (centerX + x) >= 0 &&
                        (centerY + y) < this.height && (centerY + y) >= 0 &&
                        !tmp.ContainsKey(new Vector2(centerX + x, centerY + y)) && this.nodes[centerX + x, centerY + y].GetActorCount() > 0)
                    {
                        if (desiredFaction == Actor.Faction.Unknown)
                        {
                            tmp.Add(new Vector2(centerX + x, centerY + y), this.nodes[centerX + x, centerY + y].GetActor(0));
                            continue;
                        }

                        if (this.nodes[centerX + x, centerY + y].GetActor(0).faction == desiredFaction)
                        {
                            tmp.Add(new Vector2(centerX + x, centerY + y), this.nodes[centerX + x, centerY + y].GetActor(0));
                        }
                    }
                }
            }

            List<Actor> actorsInList = new List<Actor>();
            foreach (KeyValuePair<Vector2, Actor> a in tmp)
            {
                actorsInList.Add(a.Value);
            }

            return actorsInList;
        }

        /// <summary>
        /// Passes the grid by reference to FOV.HasFOV along with all the flags.
        /// </summary>
        public bool HasFOV(Vector2 from, Vector2 to, bool allowOnActor, bool allowBehindActor, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            return FOV.HasFOV(ref this.nodes, from, to, allowOnActor, allowBehindActor, allowBehindSolidGeography, allowifSeeThrough);
        }

        /// <summary>
        /// Same arguments, but routed to FOV.HasFOV2.
        /// </summary>
        public bool HasFOV2(Vector2 from, Vector2 to, bool allowOnActor, bool allowBehindActor, bool allowBehindSolidGeography, bool allowifSeeThrough = false)
        {
            return FOV.HasFOV2(ref this.nodes, from, to, allowOnActor, allowBehindActor, allowBehindSolidGeography, allowifSeeThrough);
        }

        /// <summary>
        /// Perform runs first, then any handler attached during it, and then the queued actor
        /// removals, so actors destroyed during the turn stay alive until the turn has finished.
        /// </summary>
        public void SimulateTurn()
        {
            this.delegateOnTurnEnd = null;
            this.turnState = this.turnBasedSystem.Perform();
            if (this.delegateOnTurnEnd != null)
            {
                this.delegateOnTurnEnd();
            }

            for (int i = 0; i < this.actorsToRemove.Count; i++)
            {
                Actor actor = this.actorsToRemove[i];
                // The main actor's GameObject is not destroyed here. The camera is unparented so
                // it does not keep following the actor.
                if (actor.isTheMainActor)
                {
                    Framework.MainActor = null;
                    this.turnState = TurnBasedSystem.TurnState.MainActorDestroyed;

                    // when we destory the actor, we no longer want to follow him
                    Framework.mainCamera.transform.SetParent(null);
                }
                else
                {
                    // An actor with a BlitToDie component starts that component's StartToBlit
                    // routine instead of being destroyed at once.
                    var tmp = actor.gameObject.GetComponent<BlitToDie>();
                    if (tmp == null)
                    {
                        UnityEngine.Object.Destroy(actor.gameObject);
                    }
                    else
                    {
                        tmp.StartToBlit();
                    }                    
                }
            }
            this.actorsToRemove.Clear();

            // Also ends play when the game state is GameOver but the main actor is still set. If
            // the loop above has just cleared MainActor, this branch is skipped and ShowEndPanel
            // is not called here.
            if (Framework.MainActor != null && Main.MyState == GameState.GameOver)
            {
                Framework.MainActor = null;
                this.turnState = TurnBasedSystem.TurnState.MainActorDestroyed;
                Framework.mainCamera.transform.SetParent(null);
                ELVAVEL_UI.instance.ShowEndPanel();
            }
        }

        /// <summary>
        /// Writes eight header lines in this order: name, width, height, providesSunLight,
        /// hideUnlitActors, visionReduction, ambient r g b a, unknown r g b a. It then writes one
        /// line per occupied tile slot, going column by column (x outer, y inner), then all items,
        /// then all actors. Bools print as True or False, which both LoadFromText overloads compare
        /// with bool.TrueString.
        /// </summary>
        public void SaveToText(Framework.LoadStyle loadStyle, StreamWriter writer)
        {
            writer.WriteLine(name);
            writer.WriteLine(width);
            writer.WriteLine(height);
            writer.WriteLine(this.providesSunLight);
            writer.WriteLine(this.hideUnlitActors);
            writer.WriteLine(this.visionReduction);
            writer.WriteLine(ambientColor.r + " " + ambientColor.g + " " + ambientColor.b + " " + ambientColor.a);
            writer.WriteLine(this.unknownColor.r + " " + this.unknownColor.g + " " + this.unknownColor.b + " " + this.unknownColor.a);
            for (int x = 0; x < this.width; x++)
            {
                for (int y = 0; y < this.height; y++)
                {
                    var node = this.nodes[x, y];
                    if (node.geometry != null)
                    {
                        // Geometry gets the map passed to its serializer, unlike the other tile
                        // slots.
                        writer.WriteLine(node.geometry.SerializeGeo(loadStyle, this));
                    }

                    if (node.miscellaneous != null)
                    {
                        writer.WriteLine(node.miscellaneous.Serialize(loadStyle));
                    }

                    if (node.deco != null)
                    {
                        writer.WriteLine(node.deco.Serialize(loadStyle));
                    }

                    if (node.generalObj != null)
                    {
                        writer.WriteLine(node.generalObj.Serialize(loadStyle));
                    }
                }
            }

            foreach (KeyValuePair<int, Item> item in this.registeredItemsRef)
            {
                writer.WriteLine(item.Value.Serialize(loadStyle));
            }

            foreach (KeyValuePair<int, Actor> actor in this.registeredActorsRef)
            {
                writer.WriteLine(actor.Value.Serialize(loadStyle));
            }
        }

        /// <summary>
        /// Reads the header in the order SaveToText writes it. An int line that fails to parse
        /// leaves the current value, and each colour line must split into at least four parts or
        /// indexing throws. The grid is then rebuilt and each remaining line becomes a map object.
        /// This overload loads deco with the PersistentPath style and every other type with
        /// Resources.
        /// </summary>
        public void LoadFromText(StringReader reader)
        {
            name = reader.ReadLine();
            int tmpI = 0;
            float tmpF = 0;
            if (int.TryParse(reader.ReadLine(), out tmpI))
            {
                this.width = tmpI;
            }

            if (int.TryParse(reader.ReadLine(), out tmpI))
            {
                this.height = tmpI;
            }

            // Exact, case-sensitive match, so anything other than True, including an empty or
            // missing line, gives false.
            this.providesSunLight = reader.ReadLine() == bool.TrueString;
            this.hideUnlitActors = reader.ReadLine() == bool.TrueString;
            if (int.TryParse(reader.ReadLine(), out tmpI))
            {
                this.visionReduction = tmpI;
            }

            String[] tmpArray = reader.ReadLine().Split(new char[] { ' ' });            
            if (float.TryParse(tmpArray[0], out tmpF))
            {
                this.ambientColor.r = tmpF;
            }
            if (float.TryParse(tmpArray[1], out tmpF))
            {
                this.ambientColor.g = tmpF;
            }
            if (float.TryParse(tmpArray[2], out tmpF))
            {
                this.ambientColor.b = tmpF;
            }
            if (float.TryParse(tmpArray[3], out tmpF))
            {
                this.ambientColor.a = tmpF;
            }

            tmpArray = reader.ReadLine().Split(new char[] { ' ' });

            if (float.TryParse(tmpArray[0], out tmpF))
            {
                this.unknownColor.r = tmpF;
            }
            if (float.TryParse(tmpArray[1], out tmpF))
            {
                this.unknownColor.g = tmpF;
            }
            if (float.TryParse(tmpArray[2], out tmpF))
            {
                this.unknownColor.b = tmpF;
            }
            if (float.TryParse(tmpArray[3], out tmpF))
            {
                this.unknownColor.a = tmpF;
            }

            // The grid is built only after width and height have been read, so its size matches
            // the file. Existing registrations are not cleared here.
            this.Initialize();

            string line = null;
            while ((line = reader.ReadLine()) != null)
            {
                string part1, part2;
                int x, y;
                // Gives the three-letter type tag, the prefab name and the cell coordinates used
                // by CreateMapObject.
                Map.ParseTextLine(line, out part1, out part2, out x, out y);
                
                string[] lineArray = line.Split('|')[0].Trim().Split(' ');
                // Takes the text after the first '|'. A line without '|' throws here, whatever its
                // tag.
                string[] perTileArray = line.Split('|')[1].Trim().Split(' ');
                switch (part1)
                {
                    case "geo":
                        Framework.CreateMapObject(MapObject.ObjectType.Geometry, part2, x, y, this).Deserialize(Framework.LoadStyle.Resources, line);
                        // Field index 5 after the '|' sets the node's previouslyLit flag. It is
                        // read only for geometry lines, after the tile has been created.
                        this.nodes[x, y].previouslyLit = perTileArray[5] == "True" ? true : false;
                        break;
                    case "mis":
                        Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, part2, x, y, this).Deserialize(Framework.LoadStyle.Resources, line);
                        break;
                    case "dec":
                        Framework.CreateMapObject(MapObject.ObjectType.Deco, part2, x, y, this).Deserialize(Framework.LoadStyle.PersistentPath, line);
                        break;
                    case "itm":                        
                        Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, part2, x, y, this).Deserialize(Framework.LoadStyle.Resources, line, this);
                        break;
                    case "act":
                        Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, part2, x, y, this).Deserialize(Framework.LoadStyle.Resources, line, this);
                        break;
                    case "tel":
                        Framework.CreateMapObject<GeneralObject>(MapObject.ObjectType.GeneralObject, part2, x, y, this).Deserialize(Framework.LoadStyle.Resources, line);
                        break;
                    // Lines with an unknown tag are skipped.
                    default:
                        break;
                }
            }
        }
      
        /// <summary>
        /// Same format and steps as the StringReader overload, except that every object type is
        /// deserialized with the PersistentPath style.
        /// </summary>
        public void LoadFromText(StreamReader reader)
        {            
            name = reader.ReadLine();
            int tmpI = 0;
            float tmpF = 0;
            if (int.TryParse(reader.ReadLine(), out tmpI))
            {
                this.width = tmpI;
            }

            if (int.TryParse(reader.ReadLine(), out tmpI))
            {
                this.height = tmpI;
            }

            this.providesSunLight = reader.ReadLine() == bool.TrueString;
            this.hideUnlitActors = reader.ReadLine() == bool.TrueString;
            if (int.TryParse(reader.ReadLine(), out tmpI))
            {
                this.visionReduction = tmpI;
            }

            String[] tmpArray = reader.ReadLine().Split(new char[] { ' ' });
            if (float.TryParse(tmpArray[0], out tmpF))
            {
                this.ambientColor.r = tmpF;
            }
            if (float.TryParse(tmpArray[1], out tmpF))
            {
                this.ambientColor.g = tmpF;
            }
            if (float.TryParse(tmpArray[2], out tmpF))
            {
                this.ambientColor.b = tmpF;
            }
            if (float.TryParse(tmpArray[3], out tmpF))
            {
                this.ambientColor.a = tmpF;
            }

            tmpArray = reader.ReadLine().Split(new char[] { ' ' });

            if (float.TryParse(tmpArray[0], out tmpF))
            {
                this.unknownColor.r = tmpF;
            }
            if (float.TryParse(tmpArray[1], out tmpF))
            {
                this.unknownColor.g = tmpF;
            }
            if (float.TryParse(tmpArray[2], out tmpF))
            {
                this.unknownColor.b = tmpF;
            }
            if (float.TryParse(tmpArray[3], out tmpF))
            {
                this.unknownColor.a = tmpF;
            }

            this.Initialize();
           
            string line = null;
            // Reads until the end of the stream. Each line goes through ParseTextLine, and a
            // malformed line throws there.
            while ((line = reader.ReadLine()) != null)
            {
                string part1, part2;
                int x, y;
                Map.ParseTextLine(line, out part1, out part2, out x, out y);
                string[] lineArray = line.Split('|')[0].Trim().Split(' ');
                string[] perTileArray = line.Split('|')[1].Trim().Split(' ');
                switch (part1)
                {
                    case "geo":
                        Framework.CreateMapObject(MapObject.ObjectType.Geometry, part2, x, y, this).Deserialize(Framework.LoadStyle.PersistentPath, line);
                        this.nodes[x, y].previouslyLit = perTileArray[5] == "True" ? true : false;
                        break;
                    case "mis":
                        Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, part2, x, y, this).Deserialize(Framework.LoadStyle.PersistentPath, line);
                        break;
                    case "itm":
                        Framework.CreateMapObject<Item>(MapObject.ObjectType.Item, part2, x, y, this).Deserialize(Framework.LoadStyle.PersistentPath, line, this);
                        break;
                    case "act":
                        Framework.CreateMapObject<Actor>(MapObject.ObjectType.Actor, part2, x, y, this).Deserialize(Framework.LoadStyle.PersistentPath, line, this);
                        break;
                    case "tel":
                        Framework.CreateMapObject<GeneralObject>(MapObject.ObjectType.GeneralObject, part2, x, y, this).Deserialize(Framework.LoadStyle.PersistentPath, line);
                        break;
                    case "dec":
                        Framework.CreateMapObject(MapObject.ObjectType.Deco, part2, x, y, this).Deserialize(Framework.LoadStyle.PersistentPath, line);
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Expects the type tag in the first three characters, the prefab name between the first
        /// '(' and the first ')', and two integers starting two characters after ')'. For example,
        /// "geo(Wall) 3 4 | ..." gives tag geo, prefab Wall, x 3 and y 4. A missing parenthesis or
        /// a non-numeric coordinate throws.
        /// </summary>
        public static void ParseTextLine(string line, out string mapObjectType, out string prefabName, out int x, out int y)
        {
            mapObjectType = line.Substring(0, 3);

            int indexOpen = line.IndexOf('(');
            int indexClose = line.IndexOf(')');

            prefabName = line.Substring(indexOpen + 1, indexClose - indexOpen - 1);

            // The +2 skips the ')' and the single character after it, so the coordinates must
            // follow exactly one separator.
            string[] tmpstr = line.Substring(indexClose + 2).Split(' ');
            x = int.Parse(tmpstr[0]);
            y = int.Parse(tmpstr[1]);
        }
    }
}
