// Stands in for HedgehogTeam's EasyTouch: only its picking settings (cameras, 3D pickable layers, auto-select).
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>
    /// A camera that EasyTouch picks through.
    /// </summary>
    public class ECamera
    {
        public Camera camera;
        public bool guiCamera;

        public ECamera(Camera cam, bool gui) { camera = cam; guiCamera = gui; }
    }

    /// <summary>
    /// The touch manager; its static calls act on the one instance, made on first use.
    /// </summary>
    public class EasyTouch : MonoBehaviour
    {
        static EasyTouch current;

        public List<ECamera> touchCameras = new List<ECamera>();
        public LayerMask pickableLayers3D = 1;
        public bool autoSelect = true;
        public bool autoUpdatePickedObject = true;

        public static EasyTouch instance
        {
            get
            {
                if (current == null) current = FindObjectOfType<EasyTouch>() ?? new GameObject("EasyTouch").AddComponent<EasyTouch>();
                return current;
            }
        }

        public static void AddCamera(Camera cam, bool guiCam = false) => instance.touchCameras.Add(new ECamera(cam, guiCam));

        public static void RemoveCamera(Camera cam)
        {
            int i = instance.touchCameras.FindIndex(c => c.camera == cam);
            if (i > -1) instance.touchCameras.RemoveAt(i);
        }

        public static void SetEnableAutoSelect(bool enable) => instance.autoSelect = enable;

        public static void SetAutoUpdatePickedObject(bool value) => instance.autoUpdatePickedObject = value;

        public static LayerMask Get3DPickableLayer() => instance.pickableLayers3D;

        public static void Set3DPickableLayer(LayerMask mask) => instance.pickableLayers3D = mask;
    }
}
