/*
 * Drives the map editor camera each frame: WASD pans it and the scroll wheel zooms it along z.
 * Start centres the camera over Framework.map and derives the zoom-out limit from the map size, so
 * the map must be set before this component starts.
 */
using UnityEngine;

namespace Elvavel {
    [AddComponentMenu("Scripts/Elvavel/Map Editor/MapGeneratorInput")]
    public class ManualMapGeneratorInput : MonoBehaviour {
        public float mouseSpeed;
        private float zoomOutLimit;
        public float zoomSpeed;

        public ManualMapGeneratorInput() {
            return;
        }

        private void Start() {
            // The limit is a negative z equal to 1.2 times the larger map side; a 50 by 30 map
            // gives -60.
            zoomOutLimit = (- Mathf.Max(Framework.map.width, Framework.map.height)) * 1.2f;
            Camera.main.transform.position = new Vector3((Framework.map.width / 2), (Framework.map.height / 2), -10f);
            return;
        }

        private void Update() {
            this.HandleMouseCameraMovement();
            this.HandleMouseWheelScroll();
            return;
        }

        private void HandleMouseWheelScroll() {
            Vector3 vector = (Vector3.forward * Input.GetAxis("Mouse ScrollWheel")) * zoomSpeed;
            Camera.main.transform.Translate(vector);
            Vector3 position = Camera.main.transform.position;
            // Both clamps read the position captured after the translation, keeping z between
            // zoomOutLimit and -8.
            if (position.z >= -8) {
                Camera.main.transform.position = new Vector3(position.x, position.y, -8);
            }
            if (position.z <= zoomOutLimit) {
                Camera.main.transform.position = new Vector3(position.x, position.y, zoomOutLimit);
            }

            return;
        }

        private void HandleMouseCameraMovement() {
            Vector2 pan = Vector2.zero;
            // Opposite keys cancel each other out, and scaling by deltaTime keeps the pan speed
            // independent of the frame rate.
            float peed = mouseSpeed * Time.deltaTime;
            if (Input.GetKey(KeyCode.A)) {
                pan.x--;
            }
            if (Input.GetKey(KeyCode.D)) {
                pan.x = pan.x + 1f;
            }
            if (Input.GetKey(KeyCode.S)) {
                pan.y--;
            }
            if (Input.GetKey(KeyCode.W)) {
                pan.y = pan.y + 1f;
            }
            Camera.main.transform.Translate(new Vector3(pan.x, pan.y, 0f) * peed);
            return;
        }
    }
}
