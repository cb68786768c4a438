/*
 * Generic base for singleton models that load their JSON configs and then register protocol
 * handlers when registered. Configs are kept per config type in maps keyed by each entry's Key
 * string, which GetConfig and getAllConfig read back.
 */
using MVC;
using System;
using System.Collections.Generic;

namespace GameCore
{
    //表示数据模型  数据模型作为整个游戏上层的统一出口  一般作为多个模型的集合 单例存在
    public abstract class GameModel<T> : Model where T : new()
    {
        private static Debuger logger = DebugerHelper.GetLogger("GameModel");
        private static T instance;

        /// <summary>
        /// The outer key is the config type and the inner key is the entry's Key string.
        /// </summary>
        private Dictionary<Type, Dictionary<string, IConfig>> allCfgMapping = new Dictionary<Type, Dictionary<string, IConfig>>();

        protected GameModel()
        {
        }

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }

                return instance;
            }
        }


        public override void OnRegister()
        {
            base.OnRegister();
            // Configs are loaded before handlers are registered, so they already exist at that
            // point.
            LoadAllConfig(); // 加载配置的地方
            // 给当前Model 可以通过Controller的方式建立联系
            RegisterProtoHandler();
        }

        /// <summary>
        /// OnRegister的时候 自动调用
        /// </summary>
        protected virtual void LoadAllConfig()
        {
            // 个性需要 子类自己调用 LoadConfig<xxxxBase>();
        }

        protected virtual void RegisterProtoHandler()
        {
        }

        protected void RegisterProtoHandler(int protoID, Type type, Net.ProtoHandlerDelegate handler)
        {
            // The id is bound both to the message type the factory creates and to the handler that
            // receives it.
            Net.ProtoFactory.Instance.RegisterProto(protoID, type);
            Net.ProtoFactory.Instance.RegisterProtoHandler(protoID, handler);
        }

        #region 配置
        public void LoadConfig<TT>(string path) where TT : IConfig
        {
            var cfgMapping = new Dictionary<string, IConfig>();
            var list = ResHelper.LoadJsonConfig<TT>(path);
            foreach (var cfg in list)
            {
                // OnComplete runs before Key is read, on every parsed entry, including ones later
                // dropped as duplicates.
                cfg.OnComplete();
                // The first entry with a key wins: keys "1", "2", "1" keep two entries, and the
                // kept "1" is the first one.
                if (!cfgMapping.ContainsKey(cfg.Key)) // 注意判重
                {
                    cfgMapping.Add(cfg.Key, cfg);
                }
            }
            // Loading a type again replaces its whole mapping rather than merging.
            allCfgMapping[typeof(TT)] = cfgMapping;
        }

        public bool GetConfig<TT>(out TT cfg, object key) where TT : IConfig
        {
            // The key goes through ToString, so 20001 and "20001" find the same entry; false and
            // default come back when the type was never loaded or the key is absent.
            if (allCfgMapping.TryGetValue(typeof(TT), out var cfgMapping) && cfgMapping.TryGetValue(key.ToString(), out var value))
            {
                cfg = (TT)value;
                return true;
            }

            cfg = default;
            return false;
        }

        public bool getAllConfig<TT>(out List<TT> list, ConfigFilterDelegate filter = null) where TT : IConfig
        {
            // Once the type is loaded this returns true, with a list that may be empty; the filter
            // sees each entry as IConfig.
            if (allCfgMapping.TryGetValue(typeof(TT), out var cfgMapping))
            {
                list = new List<TT>();
                foreach (var cfg in cfgMapping)
                {
                    if (filter == null)
                    {       // 加入条件过滤
                        list.Add((TT)cfg.Value);
                    }
                    else if (filter(cfg.Value))
                    {
                        list.Add((TT)cfg.Value);
                    }
                }

                return true;
            }
            list = null;
            return false;

        }
        #endregion
    }
}
