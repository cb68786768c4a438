/*
 * Base for UI panels. Each view builds a full-screen root under the scene's UIRoot, instantiates
 * its prefab inside it, optionally over a mask, and gives the root its own sorting Canvas when
 * shown. Show and Hide hand the view to UIManager. OnRemove either deactivates the root for reuse
 * or destroys it and clears initUI, so the next Show rebuilds it through ConfigUI. Subclasses
 * implement ConfigUI, normally by calling AddPrefab, and then reach child widgets through Find and
 * GetComponent.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

namespace GameCore
{
    public abstract class GameView : View
    {
        protected GameObject myRoot = null;
        protected GameObject uiGO = null;
        GameObject mask = null;
        /// <summary>
        /// This is true once AddPrefab has run. Show uses it to choose between rebuilding through
        /// ConfigUI and reactivating the existing root.
        /// </summary>
        protected bool initUI = false;

        Button btnMask;
        static Debuger logger = DebugerHelper.GetLogger("GameView");
        public static bool canClick = false;
        /// <summary>
        /// This runs from the base constructor, before any derived constructor body, so an override
        /// cannot rely on fields that a derived constructor assigns. It runs again from Show or
        /// OnCreat whenever initUI is false.
        /// </summary>
        protected abstract void ConfigUI();
        public GameView()
        {
            ConfigUI();
        }

        /// <summary>
        /// This is the sorting order applied by SetCanvasOrder; Show overwrites it with its orders
        /// argument, which defaults to 10.
        /// </summary>
        int order = 0;
        Canvas canvas;
        GraphicRaycaster graphicRaycaster;

        public virtual ViewType Type
        {
            get { return ViewType.UI; }
        }

        public GameObject gameObject
        {
            get { return myRoot; }
        }

        /// <summary>
        /// AddMask runs before the panel is loaded, so the mask is parented to the root first. The
        /// prefab is loaded without the cache and is instantiated.
        /// </summary>
        protected void AddPrefab(string prefabPath, bool mask = false, bool clickOutSideAndClose = false)
        {
            if (mask)
            {
                AddMask(clickOutSideAndClose);
            }
            uiGO = ResHelper.LoadPrefab(prefabPath, false);
            UIHelper.AddChild(GetRoot(), uiGO);
            initUI = true;
        }

        /// <summary>
        /// This returns the same as the mask field: null unless AddPrefab was called with mask set
        /// to true.
        /// </summary>
        public GameObject Mask
        {
            get
            {
                if(null!=mask)
                {
                    return mask;
                }

                return null;
            }
        }

        void AddMask(bool clickOutSideAndClose = false)
        {
            mask = ResHelper.LoadPrefab("UI/Common/Mask",false);
            // The mask gets a Button only when clickOutSideAndClose is set, and the prefab's own
            // Button is reused if it has one. A click then calls OnMaskClick, which hides the
            // view.
            if (clickOutSideAndClose)
            {
                btnMask = mask.GetComponent<Button>();
                if (btnMask)
                {
                    btnMask.onClick.AddListener(OnMaskClick);
                }
                else
                {
                    btnMask = mask.AddComponent<Button>();
                    btnMask.onClick.AddListener(OnMaskClick);

                }
              
            }
            UIHelper.AddChild(GetRoot(), mask); 

        }

        GameObject GetRoot()
        {
            if(myRoot == null)
            {
                // The root is created lazily and stretched to fill UIRoot: anchors 0..1 with a
                // zero size delta and a zero position make its rect equal to the parent's. It is
                // named after the concrete view type.
                myRoot = UIHelper.AddChild(GetUIRoot(),null);
                RectTransform rt = myRoot.GetComponent<RectTransform>();
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = new Vector2(1, 1);
                rt.sizeDelta = Vector2.zero;
                rt.anchoredPosition = Vector2.zero;
                myRoot.name = this.GetType().Name;
            }
            return myRoot;
        }

        protected GameObject Find(string path)
        {
            // This searches under the loaded prefab, not the root or the mask, so AddPrefab must
            // have run first. path is a slash-separated child path relative to the prefab, trimmed
            // of surrounding spaces.
            Transform child = uiGO.transform.Find(path.Trim());
            return child != null ? child.gameObject : null;
        }

        /// <summary>
        /// Returns null if the child is missing or has no TT component.
        /// </summary>
        protected TT GetComponent<TT>(string path) where TT : Component
        {            
            GameObject go = Find(path.Trim());
            if (go!= null)
            {
                return go.GetComponent<TT>();
            }
            else
            {
                return null;
            }
        }

        public void Show(bool cleanup, bool removeCanvas = true,int orders = 10)
        {
            // The first show, or the first one after a destroying OnRemove, builds the UI through
            // ConfigUI; otherwise the existing root is reactivated.
            if (!initUI)
            {
                ConfigUI();
            }
            else
            {
                gameObject.SetActive(true);
            }

            UIManager.Instance.AddView(this, cleanup , removeCanvas);

            // order is set before OnShow, whose base implementation applies it through
            // SetCanvasOrder. An override that skips base.OnShow leaves the canvas order
            // unchanged.
            this.order = orders;
            OnShow();
        }

        void SetCanvasOrder()
        {
            // Both branches end the same way, with the root's Canvas overriding sorting with
            // order. Overriding sorting on a nested Canvas lets this view's order decide how it
            // draws among sibling panels.
            canvas= gameObject.GetComponent<Canvas>();
            if(canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.sortingOrder = order;
            }
            else
            {
                canvas.overrideSorting = true;
                canvas.sortingOrder = order;
            }

            graphicRaycaster = gameObject.GetComponent<GraphicRaycaster>();

            // A nested Canvas needs its own GraphicRaycaster for its elements to receive pointer
            // events, so one is added if it is missing.
            if (graphicRaycaster == null)
            {
                gameObject.AddComponent<GraphicRaycaster>();

            }
        }

        public virtual void OnShow()
        {
            SetCanvasOrder();
        }

        public void OnCreat()
        {
            if (!initUI)
            {
                ConfigUI();
            }
        }

        public void Hide(bool onlyClose = false, bool clean = false)
        {
            UIManager.Instance.RemoveView(this, onlyClose, clean);
        }

        public override void OnRemoveCanvas()
        {
            // Unity's overloaded == also treats a destroyed root as null, so after destruction
            // this method does nothing.
            if (gameObject == null)
            {
                return ;
            }
            if (gameObject.GetComponent<GraphicRaycaster>())
            {
                UnityEngine.Object.Destroy(gameObject.GetComponent<GraphicRaycaster>());
            }
            if (gameObject.GetComponent<Canvas>())
            {
                UnityEngine.Object.Destroy(gameObject.GetComponent<Canvas>());
            }
           

        }

        public override void OnRemove(bool isDestroy)
        {
            OnRemoveCanvas();

            // Destroying clears initUI and myRoot, so the next Show or GetRoot builds a new root.
            // The prefab and the mask are children of the root and are destroyed with it, at the
            // end of the frame. Otherwise the root is only deactivated and initUI stays true, so
            // Show reactivates it.
            if (isDestroy)
            {
                initUI = false;
                UnityEngine.Object.Destroy(gameObject);
                myRoot = null;
               
              
            }
            else
            {
                gameObject.SetActive(false);
            }
           
        }

        protected virtual void OnMaskClick()
        {
            Hide(false, false);
        }
        static GameObject uiRoot = null;
        /// <summary>
        /// The root is cached after the first lookup. GameObject.Find sees only active objects, and
        /// if no object named UIRoot is found, the .gameObject access throws
        /// NullReferenceException.
        /// </summary>
        public static GameObject GetUIRoot()
        {
            if(uiRoot == null)
            {
                uiRoot = GameObject.Find("UIRoot").gameObject;
            }
            return uiRoot;
        }
        static UnityEngine.UI.CanvasScaler uiRootCanvasScaler = null;
        static void SetCanvasAspect(CanvasScaler canvasScaler)
        {
            float designWidth = 2208;
            float designHeight = 1242;
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            float widtAspect = 0;

    
            // The design aspect is 2208/1242 ≈ 1.778. A narrower screen, e.g. 1024x768 (≈1.333),
            // sets widtAspect to about 1.333 and matches width (0). A screen as wide or wider
            // keeps widtAspect at 0 and matches 0.5. The reference resolution then becomes the
            // screen size itself.
            float designAspect = designWidth / designHeight;
            float screenAspect = screenWidth / screenHeight;
            if (screenAspect < designAspect)
            {
                widtAspect = designAspect / screenAspect;
            }

            if (widtAspect == 0)
            {
                canvasScaler.matchWidthOrHeight = 0.5f;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 0;
            }
            canvasScaler.referenceResolution = new Vector2(screenWidth, screenHeight);
        }
    }


}
