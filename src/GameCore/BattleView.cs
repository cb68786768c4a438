/*
 * Base for views that wrap a single scene GameObject. A subclass stores the root with
 * AddGameObject, then looks up children and their components by path and positions, reparents or
 * destroys that root.
 */
using  UnityEngine;

namespace GameCore
{
    //负责Model和Controller的协同工作
    public  abstract  class BattleView : MVC.View
    {
        private static Debuger logger = DebugerHelper.GetLogger("BattleView");

        protected GameObject myObject;

        public GameObject gameObject
        {
            get
            {
                return myObject;
            }
        }

        public abstract void ConfigBattle(GameObject gameObject);  // 加载prefab时 的回调

        protected void AddGameObject(GameObject gameObject)
        {
            myObject = gameObject;
        }

        protected GameObject Find(string path)
        {
            // path is relative to myObject, with '/' between child names; null when no child is there.
            Transform child = myObject.transform.Find(path);
            return child != null ? child.gameObject : null;// View  要去找 UI控件 等
        }

        /// <summary>
        /// Returns null both when the child path is absent and when the child has no T.
        /// </summary>
        protected T GetComponent<T>(string path) where T : UnityEngine.Component
        {
            GameObject go = Find(path);
            if (go != null)
            {
                return go.GetComponent<T>();
            }
            return null;
        }

        public override void OnRemove(bool isDestroy = true)
        {
            // Destroys the root whatever isDestroy is; this and the other methods that use
            // myObject need it set by AddGameObject first.
            UnityEngine.Object.Destroy(myObject);
        }

        public void SetPoition(Vector3 position)
        {
            myObject.transform.position = position;
        }

        public void SetParent(Transform parent)
        {
            // Assigning Transform.parent keeps the world position, so the object does not jump
            // when reparented.
            myObject.transform.parent = parent;
        }
    }
}
