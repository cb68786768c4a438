/*
 * Static loading helpers over Unity Resources, plus one AssetBundle reader. They load JSON config
 * lists through LitJson and load prefabs and other assets, optionally through ResCacheManager and
 * optionally cloned. Sprites are read from SpriteRenderer prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.Networking;

namespace GameCore
{
    public class testtt
    { 
        public int Date
        {
            get{ 
                return 3;
            }
        }
    }
    public class ResHelper
    {
        static Debuger logger = DebugerHelper.GetLogger("ResHelper");
        public ResHelper()
        {

        }

        public static List<TT> LoadJsonConfig<TT>(string path)
        {
            // The cast throws InvalidCastException if the asset is not a TextAsset. The text must
            // be a JSON array, which LitJson maps to List<TT>.
            var textAsset = (TextAsset)Resources.Load(path);
            if (textAsset == null)
            {
                Debuger.Error("load json config file fail! path={0}", path);
                return null;
            }
            return LitJson.JsonMapper.ToObject<List<TT>>(textAsset.text);
        }
        /// <summary>
        /// With cache set, ResCacheManager loads and keeps the asset; without it, or if that
        /// returns null, Resources.Load is called directly. With Instantiate a clone is returned
        /// and the cached original is left untouched; otherwise the asset itself is returned, or
        /// null if it was not found.
        /// </summary>
        public static T LoadPrefab<T>(string path, bool cache = false, bool Instantiate = true) where T : UnityEngine.Object
        {
            T prefab = null;
            if (cache)
            {
                prefab = ResCacheManager.Instance.Get<T>(path, cache);
            }
            if (prefab == null)
            {
                prefab = Resources.Load<T>(path);
            }

            if (Instantiate && prefab != null)
            {
                return UnityEngine.Object.Instantiate(prefab);
            }
            if ( prefab != null)
            {
                return prefab ;
            }
            else
            {
                return null;
            }
        }

        public static GameObject LoadPrefab(string path, bool cache = false, bool Instantiate = true)
        {
          return  LoadPrefab<GameObject>(path, cache, Instantiate);
              
        }

        public static T AssetBundleLoad<T>(string name) where T : UnityEngine.Object
        {
            // The bundle file is opened on every call, and Unload(false) frees the bundle while
            // the loaded asset stays usable.
            AssetBundle bundle = AssetBundle.LoadFromFile(Application.persistentDataPath+"/Resources.assetbundle");
            T tt= bundle.LoadAsset<T>(name);
            bundle.Unload(false);
            return tt;
        }
        
        static GameObject loadSpriteGo;
        public static Sprite LoadSprite(string name)
        {
            // The prefab asset is loaded without a clone and its SpriteRenderer's sprite is read.
            // A prefab without a SpriteRenderer throws NullReferenceException.
            loadSpriteGo = LoadPrefab<GameObject>("AtlasSprite/" + name, false, false);
            if (loadSpriteGo == null)
            {
                return null;
            }
            return loadSpriteGo.GetComponent<SpriteRenderer>().sprite;
        }
    }
}
