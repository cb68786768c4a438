/*
 * Per-instance cache of typed Resources.Load results keyed by path. It is registered as a
 * behaviour by BehaviourHelper.Init, so its Update drops and logs each entry that Res.Expired
 * reports as idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    public class ResCacheManager:BaseBehaviour
    {
        static Debuger logger = DebugerHelper.GetLogger("ResCache");
        private static ResCacheManager instance;
        Dictionary<string, Res> resDict = new Dictionary<string, Res>();

        public ResCacheManager()
        {

        }

        public static ResCacheManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ResCacheManager();
                }
     
                return instance;
            }
        }

        /// <summary>
        /// A hit refreshes the stamp. A miss loads only when reLoad is true and caches only an
        /// asset that was found, so a missing path is tried again on each call. Entries are keyed
        /// by path alone, so an asset cached as one type and requested as an unrelated T yields
        /// null from the as cast.
        /// </summary>
        public T Get<T>(string path,bool reLoad = true) where T :UnityEngine.Object
        {
            Res resObj = null;
            if (resDict.TryGetValue(path, out resObj))
            {
                resObj.UpdateActiveTime();
            }else if (reLoad)
            {
                T obj = Resources.Load<T>(path);
                if (obj != null)
                {
                    resObj = new Res(path, obj);
                    resDict.Add(path, resObj);
                }
            }
            if(resObj == null)
            {
                return null;
            }
            return resObj.Instance as T;
        }

        public override void Update()
        {
            // The keys are collected first, because removing from the dictionary while enumerating
            // it would throw.
            List<string> expiredKeys = new List<string>();
            foreach (KeyValuePair<string, Res> item in resDict)
            {
                if (item.Value.Expired())
                {
                    Debuger.Debug("缓存资源[{0}]已过期，将被移除！", item.Key);
                    expiredKeys.Add(item.Key);
                }
            }
            foreach (string key in expiredKeys)
            {
                resDict.Remove(key);
            }
        }
    }
}
