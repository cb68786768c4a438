/*
 * Static helpers that attach a UI object under a parent and show, hide or move widgets.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameCore
{
	public class UIHelper
	{
		public UIHelper ()
		{
		}

		/// <summary>
		/// A null go is replaced by a new object with a RectTransform. A non-null go must already
		/// carry one, or trans is null. With a parent, the child is stretched to fill it: anchors 0
		/// to 1, zero sizeDelta, unit scale and the parent's layer. Resetting anchoredPosition
		/// overwrites the x and y of the given position. A null parent leaves go unparented.
		/// </summary>
		public static GameObject AddChild (GameObject parent, GameObject go, Vector3 position, Quaternion rotation) {
			if (go == null) {
				go = new GameObject ();
				go.AddComponent<RectTransform>();
			}
			if (go != null && parent != null) {
				RectTransform trans  = go.transform.GetComponent <RectTransform>();
				trans.SetParent(parent.transform);
				trans.localPosition = position;
				trans.localRotation = rotation;
				trans.localScale = Vector3.one;
				go.layer = parent.layer;
				trans.anchoredPosition = Vector3.zero;
				trans.anchorMin = Vector2.zero;
				trans.anchorMax = new Vector2(1,1);
				trans.sizeDelta = Vector2.zero;
				trans.anchoredPosition = Vector3.zero;
			}

			return go;
		}
		
		public static GameObject AddChild (GameObject parent, GameObject go = null) {
			return AddChild (parent, go, Vector3.zero, Quaternion.identity);
		}

		public static GameObject AddChild (GameObject parent, GameObject go, Vector3 position) {
			return AddChild (parent, go, position, Quaternion.identity);
		}

		public  static void HideUIWidget(GameObject widget)
		{
		   widget.gameObject.SetActive(false);
		}

		public  static void ShowUIWidget(GameObject widget)
		{
			widget.gameObject.SetActive(true);
		}

		public static void MoveWidget(GameObject widget, Vector3 pos)
		{
			widget.gameObject.transform.localPosition = pos;
		}

	}
}
