// Stands in for Unity's Camera: a plain pinhole projection over the screen; rendering draws nothing.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Vertical field of view in degrees.
        /// </summary>
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        /// <summary>
        /// The first enabled camera tagged MainCamera in the scene.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// Screen x, y in pixels from the bottom-left corner; z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float unit = PixelsPerUnit / local.z;
            return new Vector3(Screen.width * 0.5f + local.x * unit, Screen.height * 0.5f + local.y * unit, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = PixelsPerUnit / position.z;
            var local = new Vector3((position.x - Screen.width * 0.5f) / unit, (position.y - Screen.height * 0.5f) / unit, position.z);
            return transform.position + transform.rotation * local;
        }

        public void Render() { }

        // Pixels that one world unit at depth 1 covers.
        float PixelsPerUnit => Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Math.PI / 360);
    }
}
