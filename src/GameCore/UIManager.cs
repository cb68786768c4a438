/*
 * Keeps a stack of open GameViews. AddView pushes a view and, depending on its flags, tells the
 * other views to drop their canvas or remove themselves. RemoveView pops a view, records it in
 * cacheList and reshows the view now on top. RemoveAllView ends the initial view, every open view
 * and every cached view with OnRemove(true). Create calls it before installing a new initial view,
 * so Create resets all of this state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameCore
{
    public class UIManager
    {
        static Debuger logger = DebugerHelper.GetLogger("UIManager");
        private static UIManager instance = new UIManager();
        private GameView initView;
        private List<GameView> uiAllList = new List<GameView>();
        private List<GameView> dialogAllList = new List<GameView>();
        /// <summary>
        /// Views closed through RemoveView. Only the keys matter, with FINAL_OBJ as the value, so
        /// these views still receive a final OnRemove(true) in RemoveAllView.
        /// </summary>
        private Dictionary<GameView, object> cacheList = new Dictionary<GameView, object>();
        private List<GameView> uiSortList = new List<GameView>();
        private static readonly object FINAL_OBJ = new object ();
        /// <summary>
        /// Depth passed to Show for the view revealed after another is closed.
        /// </summary>
        private int uiDepth = 10;
        private int dialogDepth = 100;

        #region UIManager single example
        public static UIManager Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region Initialization
        public void Create(GameView initView)
        {
            RemoveAllView();
            this.initView = initView;
            if (initView != null)
            {
                initView.OnCreat();
            }
        }
        #endregion 

        #region Open form
        /// <summary>
        /// The other views get OnRemoveCanvas first and then OnRemove(false), each pass walking
        /// from the top down. The view itself is excluded in case it is already listed, and
        /// re-adding a listed view does not move it to the top.
        /// </summary>
        public void AddView(GameView view, bool cleanup = true, bool removeCanvas = true)
        {
            if (view == null)
            {
                Debuger.Error("can't add the null view to scene");
                return;
            }
            if (removeCanvas == true)
            {
                for (int i = uiAllList.Count-1; i >= 0; i--)
                {
                    if (uiAllList[i] != view)
                    {
                        uiAllList[i].OnRemoveCanvas();
                    }
                }
            }
            if (cleanup==true)
            {
                for (int i = uiAllList.Count-1; i >= 0; i--)
                {
                    if (uiAllList[i] != view)
                    {
                        uiAllList[i].OnRemove(false);
                    }
                }
            }
           
            if (!uiAllList.Contains(view))
            {
                uiAllList.Add(view);
            }
        }
        #endregion

        #region Close
        public void RemoveView(GameView view,bool onlyClose,bool clean)
        {
            if (view == null)
            {
                return;
            }

            // Remove returns false for a view that is not listed, so closing it twice or closing
            // an unknown view does nothing.
            if (uiAllList.Remove(view))
            {
                if (!cacheList.ContainsKey(view))
                {
                    cacheList.Add(view,FINAL_OBJ);
                }
                
                view.OnRemove(false);
                // The last entry is the top of the stack. onlyClose skips reshowing it, and clean
                // is passed on to Show.
                if (!onlyClose && uiAllList.Count > 0)
                {
                    uiAllList[uiAllList.Count-1].Show(clean, true, uiDepth);
                }
            }
        }       

        #endregion

        #region Close all forms
        public void RemoveAllView()
        {
            if (initView != null)
            {
                initView.OnRemove(true);
            }
            initView = null;


            for (int i=uiAllList.Count-1;i>=0;i--) {
                uiAllList [i].OnRemove (true);

            }
            uiAllList.Clear ();
           
            foreach (KeyValuePair<GameView,object> pair in cacheList)
            {
                pair.Key.OnRemove(true);
            }
            cacheList.Clear();
            
        }

        #endregion

        
    }
}
