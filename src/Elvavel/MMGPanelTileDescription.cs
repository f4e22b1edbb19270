/*
 * Fills a UI panel with a map tile's name, its sprite and, when editing is allowed, its integer
 * grid position.
 */
using UnityEngine;

namespace Elvavel {

    [AddComponentMenu("Scripts/Elvavel/Map Editor/GUI_TileDescription")]
    public class MMGPanelTileDescription : MonoBehaviour {
        public UnityEngine.UI.Text tileName;
        public UnityEngine.UI.Text tilePosition;
        public UnityEngine.UI.Image tileSprite;

        public MMGPanelTileDescription() {
            return;
        }

        public void Set(MapObject tile, bool allowModification) {
            this.tileName.text = tile.name;
            if (tile.GetComponent<SpriteRenderer>() != null) {
                this.tileSprite.sprite = tile.GetComponent<SpriteRenderer>().sprite;
            }
            else {
                // A tile without its own SpriteRenderer takes the sprite from its first child's
                // renderer, and its name is logged on this path.
                Debug.Log(tile.name);
                this.tileSprite.sprite = tile.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite;
            }

            if (allowModification) {
                // Coordinates are truncated toward zero, so a tile at (3.7, -0.5) shows as (3,0).
                this.tilePosition.text = "(" + ((int)tile.transform.position.x) + "," +
                    ((int)tile.transform.position.y) + ")";
            }
            else {
                this.tilePosition.text = string.Empty;
            }

            return;
        }
    }
}
