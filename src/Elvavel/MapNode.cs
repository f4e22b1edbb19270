using System.Collections.Generic;
using UnityEngine;

namespace Elvavel
{
    /// <summary>
    /// One cell of a Map: at most one geometry, miscellaneous, deco and general object, any number
    /// of items and actors, and the light that reaches the cell this turn.
    /// </summary>
    public class MapNode
    {
        public MapObject geometry;
        public MapObject miscellaneous;
        public MapObject deco;
        public GeneralObject generalObj;

        public List<Actor> actors = new List<Actor>();
        public List<Item> items = new List<Item>();

        /// <summary>
        /// Set the first time any light reaches the node and never cleared, so the hero's
        /// explored area stays drawn in the ambient colour. Saved with the geometry tile.
        /// </summary>
        public bool previouslyLit;

        /// <summary>
        /// True while a light reaches the node this turn; Map.UpdateLights clears it first.
        /// </summary>
        private bool isVisible;

        /// <summary>
        /// The brightest light that reaches the node this turn.
        /// </summary>
        private Color lightColor = Color.black;
        private float lightIntensity;

        #region Tiles
        public void AddGeometryTile(MapObject obj)
        {
            geometry = obj;
        }

        /// <summary>
        /// Tiles removed from a node are destroyed: a tile belongs to the node it was placed on.
        /// </summary>
        public void RemoveGeometryTile()
        {
            DestroyTile(geometry);
            geometry = null;
        }

        public void AddMiscellaneousTile(MapObject obj)
        {
            miscellaneous = obj;
        }

        public void RemoveMiscellaneousTile()
        {
            DestroyTile(miscellaneous);
            miscellaneous = null;
        }

        public void AddDecoTile(MapObject obj)
        {
            deco = obj;
        }

        public void RemoveDecoTile()
        {
            DestroyTile(deco);
            deco = null;
        }

        public void AddGeneralObject(GeneralObject obj)
        {
            generalObj = obj;
        }

        public void RemoveGeneralObject()
        {
            if (generalObj != null)
            {
                DestroyTile(generalObj.GetMapObject());
            }
            generalObj = null;
        }
        #endregion

        #region Items
        /// <summary>
        /// Items are only let go, never destroyed: a removed item may be on its way into an
        /// inventory.
        /// </summary>
        public void AddItem(Item item)
        {
            items.Add(item);
        }

        public void RemoveItem(Item item)
        {
            items.Remove(item);
        }

        /// <summary>
        /// The item on top of the pile, the last one put down; null if there is none.
        /// </summary>
        public Item GetItem()
        {
            if (items.Count == 0)
            {
                return null;
            }

            return items[items.Count - 1];
        }

        public int GetItemCount()
        {
            return items.Count;
        }
        #endregion

        #region Actors
        public void AddActor(Actor actor)
        {
            actors.Add(actor);
        }

        public void RemoveActor(Actor actor)
        {
            actors.Remove(actor);
        }

        public bool ContainsActor(Actor actor)
        {
            return actors.Contains(actor);
        }

        public Actor GetActor(int index)
        {
            return actors[index];
        }

        /// <summary>
        /// A copy, so the caller may move or remove actors while it walks the list.
        /// </summary>
        public List<Actor> GetActors()
        {
            return new List<Actor>(actors);
        }

        public int GetActorCount()
        {
            return actors.Count;
        }
        #endregion

        /// <summary>
        /// Whether an actor may step onto this node. Solid geometry always blocks; solid
        /// miscellaneous objects, general objects and actors block unless ignored; and unless
        /// ignoreNotVisible is set, a node that no light reaches this turn blocks too.
        /// </summary>
        public bool IsWalkable(bool ignoreActors = false, bool ignoreMiscellaneous = false, bool ignoreGeneralObject = false, bool ignoreNotVisible = false)
        {
            if (geometry == null || geometry.isSolid)
            {
                return false;
            }

            if (!ignoreMiscellaneous && miscellaneous != null && miscellaneous.isSolid)
            {
                return false;
            }

            if (!ignoreGeneralObject && generalObj != null && generalObj.GetMapObject().isSolid)
            {
                return false;
            }

            if (!ignoreActors)
            {
                for (int i = 0; i < actors.Count; i++)
                {
                    if (actors[i].GetMapObject().isSolid)
                    {
                        return false;
                    }
                }
            }

            if (!ignoreNotVisible && !isVisible)
            {
                return false;
            }

            return true;
        }

        #region Light
        /// <summary>
        /// Whether light and sight pass through this node.
        /// </summary>
        public bool CanBeVisible()
        {
            if (geometry != null && geometry.blocksVision)
            {
                return false;
            }

            if (miscellaneous != null && miscellaneous.blocksVision)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lights the node. A light may reach a node more than once in one pass, and several
        /// lights may reach it; the brightest one wins, so nothing is counted twice.
        /// </summary>
        public void MarkAsVisible(int lightId, Color color, float intensity)
        {
            if (!isVisible || intensity > lightIntensity)
            {
                lightColor = color;
                lightIntensity = intensity;
            }

            isVisible = true;
            previouslyLit = true;
        }

        public void MarkAsNonVisible()
        {
            isVisible = false;
            lightColor = Color.black;
            lightIntensity = 0f;
        }

        /// <summary>
        /// Tints what stands on the node: from the current map's ambient colour (intensity 0) to
        /// the light's colour (intensity 1) when lit, the ambient colour when explored, the
        /// unknown colour otherwise. Actors keep their own transparency, and with the map's
        /// hideUnlitActors they are not drawn on an unlit node.
        /// </summary>
        public void ApplyColor()
        {
            Map map = Framework.map;
            Color color;
            if (isVisible)
            {
                color = new Color(
                    map.ambientColor.r + (lightColor.r - map.ambientColor.r) * lightIntensity,
                    map.ambientColor.g + (lightColor.g - map.ambientColor.g) * lightIntensity,
                    map.ambientColor.b + (lightColor.b - map.ambientColor.b) * lightIntensity,
                    1f);
            }
            else if (previouslyLit)
            {
                color = map.ambientColor;
            }
            else
            {
                color = map.unknownColor;
            }

            if (geometry != null)
            {
                geometry.SetColor(color);
            }
            if (miscellaneous != null)
            {
                miscellaneous.SetColor(color);
            }
            if (deco != null)
            {
                deco.SetColor(color);
            }
            if (generalObj != null)
            {
                generalObj.GetMapObject().SetColor(color);
            }
            for (int i = 0; i < items.Count; i++)
            {
                items[i].GetMapObject().SetColor(color);
            }

            bool drawActors = isVisible || !map.hideUnlitActors;
            for (int i = 0; i < actors.Count; i++)
            {
                SpriteRenderer[] renderers = actors[i].GetMapObject().spriteRendererRef;
                for (int j = 0; renderers != null && j < renderers.Length; j++)
                {
                    if (renderers[j] != null)
                    {
                        renderers[j].color = new Color(color.r, color.g, color.b, renderers[j].color.a);
                        renderers[j].enabled = drawActors;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Destroys the node's tiles and lets go of its items and actors, which Map.Clear and
        /// Map.Destroy deal with themselves.
        /// </summary>
        public void Destroy()
        {
            RemoveGeometryTile();
            RemoveMiscellaneousTile();
            RemoveDecoTile();
            RemoveGeneralObject();
            items.Clear();
            actors.Clear();
        }

        private static void DestroyTile(MapObject tile)
        {
            if (tile != null)
            {
                Object.Destroy(tile.gameObject);
            }
        }
    }
}
