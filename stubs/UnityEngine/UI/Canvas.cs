// Stands in for Unity's UI package part Canvas: Canvas, CanvasScaler and GraphicRaycaster.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Nothing is drawn; the sorting settings are kept for whoever reads them.
    /// </summary>
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}
