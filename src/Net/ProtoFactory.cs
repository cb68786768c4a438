using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Net
{
    /// <summary>
    /// Maps proto ids to their types and handlers, and bean names (the type names used in
    /// RegisterSign) to bean types. A later registration of an id or name replaces the earlier.
    /// </summary>
    public class ProtoFactory
    {
        static ProtoFactory instance;
        private Dictionary<string, Type> beanTypes = new Dictionary<string, Type>();
        private Dictionary<int, Type> protoTypes = new Dictionary<int, Type>();
        private Dictionary<int, ProtoHandlerDelegate> handlers = new Dictionary<int, ProtoHandlerDelegate>();

        public static ProtoFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProtoFactory();
                }

                return instance;
            }
        }

        public void RegisterBean(string name, Type type)
        {
            beanTypes[name] = type;
        }

        public void RegisterProto(int protoID, Type type)
        {
            protoTypes[protoID] = type;
        }

        public void RegisterProtoHandler(int protoID, ProtoHandlerDelegate handler)
        {
            handlers[protoID] = handler;
        }

        /// <summary>
        /// A bean name that was never registered throws KeyNotFoundException.
        /// </summary>
        internal Proto CreateBean(string name)
        {
            return (Proto)Activator.CreateInstance(beanTypes[name]);
        }

        /// <summary>
        /// Decodes a received body as the proto of its id and gives it to that id's handler.
        /// An id without a type or handler is logged and skipped.
        /// </summary>
        internal void Dispatch(int protoID, byte[] body)
        {
            Type type;
            ProtoHandlerDelegate handler;
            if (!protoTypes.TryGetValue(protoID, out type) || !handlers.TryGetValue(protoID, out handler))
            {
                Debug.LogWarning("ProtoFactory: no proto or handler for id " + protoID + ", skipped");
                return;
            }
            var proto = (IProto)Activator.CreateInstance(type);
            proto.Decode(new MemoryStream(body));
            handler(proto);
        }
    }
}
