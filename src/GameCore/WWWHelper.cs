using System;
using UnityEngine;
using System.Collections;
using GameCore;

namespace GameCore
{
    public class WWWHelper
    {
        static Debuger logger = DebugerHelper.GetLogger("WWWHelper");
        public WWWHelper()
        {
        }

		/// <summary>
		/// Loads from persistentDataPath/path.assetbundle unless cache is set, then hands an
		/// instantiated copy (null when nothing loaded) to the handler and also yields it.
		/// </summary>
		public static IEnumerator Load <T>(string path, string name,AssetLoadHandler<T> handler,bool cache = false) where T : UnityEngine.Object
		{
			T t = default(T);
			if (cache) {
				t = ResCacheManager.Instance.Get<T> (path, true);
			} else {
				
				using (WWW www = new WWW(PathHead() + Application.persistentDataPath + "/" + path + ".assetbundle"))
				{
					Debuger.Debug(www.progress.ToString());
					yield return www;
					
					// An error is logged and leaves assetBundle null, so nothing is loaded.
					if (www.error != null)
					{
						Debuger.Error(www.error);
					}
					AssetBundle assetBundle = www.assetBundle;
					if (assetBundle != null)
					{
						t = assetBundle.LoadAsset<T>(name);
						assetBundle.Unload(false);
					}
				}
            }
			if (t == null)
				Debuger.Error ("load assetBundle fail! name={0}", name);
			T instance = t == null ? null : UnityEngine.Object.Instantiate<T> (t);

			handler (instance);

			yield return instance;

		}

		public static IEnumerator LoadPrefab(string path,string name,AssetLoadHandler<GameObject> handler,bool cache=false) {
			return Load <GameObject> (path, name, handler, cache);
		}

        /// <summary>
        /// Android uses two slashes since persistentDataPath already begins with a slash; other
        /// platforms use three.
        /// </summary>
        public static string PathHead()
		{
			if (Application.platform == RuntimePlatform.Android) 
			{
				return "file://";
			} 
			else if (Application.platform == RuntimePlatform.WindowsEditor) 
			{
				return "file:///";
			}

			return "file:///";
        }
    }
}
