// Stand-in for Unity's UnityEngine.Camera: the view's projection (orthographic or perspective, over the
// whole Screen) and the conversions between screen and world points. Camera.main is the first enabled
// camera on an active object tagged "MainCamera".
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.activeInHierarchy) return cam;
                }
                return null;
            }
        }

        // Half the view's height at the given distance in front of the camera.
        float HalfHeight(float depth) =>
            orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        /// <summary>x, y in pixels, z the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = HalfHeight(position.z);
            float px = (position.x - pixelWidth / 2f) / (pixelHeight / 2f) * halfH;
            float py = (position.y - pixelHeight / 2f) / (pixelHeight / 2f) * halfH;
            return transform.position + transform.rotation * new Vector3(px, py, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = HalfHeight(local.z);
            return new Vector3(
                pixelWidth / 2f + local.x / halfH * (pixelHeight / 2f),
                pixelHeight / 2f + local.y / halfH * (pixelHeight / 2f),
                local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic) return new Ray(near, transform.rotation * Vector3.forward);
            return new Ray(near, near - transform.position);
        }
    }
}
