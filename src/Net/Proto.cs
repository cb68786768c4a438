using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Net
{
    /// <summary>
    /// Base of every message. Subclasses call RegisterSign for each public field in wire order;
    /// the body is those fields: Int8 one byte, Int16/Int32/Int64 big-endian, Bool one byte,
    /// String an Int16 byte count then UTF-8, a bean name that bean's body, an array an Int16
    /// count then its elements.
    /// </summary>
    public abstract class Proto : IProto
    {
        private List<Sign> signs = new List<Sign>();

        struct Sign
        {
            public string name;
            public string type;
            public bool isArray;
        }

        public abstract int ProtoID { get; }

        protected void RegisterSign(string name, string type, bool isArray)
        {
            signs.Add(new Sign { name = name, type = type, isArray = isArray });
        }

        public void Encode(Stream stream)
        {
            foreach (var sign in signs)
            {
                object value = GetType().GetField(sign.name).GetValue(this);
                if (!sign.isArray)
                {
                    WriteValue(stream, sign.type, value);
                    continue;
                }
                var list = (ArrayList)value;
                WriteBytes(stream, 2, list.Count);
                foreach (var item in list)
                {
                    WriteValue(stream, sign.type, item);
                }
            }
        }

        public void Decode(Stream stream)
        {
            foreach (var sign in signs)
            {
                object value;
                if (sign.isArray)
                {
                    var list = new ArrayList();
                    for (int i = (short)ReadBytes(stream, 2); i > 0; i--)
                    {
                        list.Add(ReadValue(stream, sign.type));
                    }
                    value = list;
                }
                else
                {
                    value = ReadValue(stream, sign.type);
                }
                GetType().GetField(sign.name).SetValue(this, value);
            }
        }

        static void WriteValue(Stream stream, string type, object value)
        {
            switch (type)
            {
                case "Int8": stream.WriteByte((byte)Convert.ToSByte(value)); break;
                case "Int16": WriteBytes(stream, 2, Convert.ToInt16(value)); break;
                case "Int32": WriteBytes(stream, 4, Convert.ToInt32(value)); break;
                case "Int64": WriteBytes(stream, 8, Convert.ToInt64(value)); break;
                case "Bool": stream.WriteByte((byte)(Convert.ToBoolean(value) ? 1 : 0)); break;
                case "String":
                    byte[] bytes = Encoding.UTF8.GetBytes((string)value ?? "");
                    WriteBytes(stream, 2, bytes.Length);
                    stream.Write(bytes, 0, bytes.Length);
                    break;
                default:
                    // An unset bean is sent as a fresh one.
                    ((Proto)(value ?? ProtoFactory.Instance.CreateBean(type))).Encode(stream);
                    break;
            }
        }

        static object ReadValue(Stream stream, string type)
        {
            switch (type)
            {
                case "Int8": return (sbyte)ReadBytes(stream, 1);
                case "Int16": return (short)ReadBytes(stream, 2);
                case "Int32": return (int)ReadBytes(stream, 4);
                case "Int64": return ReadBytes(stream, 8);
                case "Bool": return ReadBytes(stream, 1) != 0;
                case "String":
                    byte[] bytes = new byte[(ushort)ReadBytes(stream, 2)];
                    stream.ReadExactly(bytes);
                    return Encoding.UTF8.GetString(bytes);
                default:
                    Proto bean = ProtoFactory.Instance.CreateBean(type);
                    bean.Decode(stream);
                    return bean;
            }
        }

        /// <summary>
        /// Writes the low count bytes of value, most significant first.
        /// </summary>
        static void WriteBytes(Stream stream, int count, long value)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                stream.WriteByte((byte)(value >> (8 * i)));
            }
        }

        /// <summary>
        /// Reads count big-endian bytes; the caller's cast gives the sign.
        /// </summary>
        static long ReadBytes(Stream stream, int count)
        {
            byte[] bytes = new byte[8];
            stream.ReadExactly(bytes, 8 - count, count);
            return BinaryPrimitives.ReadInt64BigEndian(bytes);
        }
    }
}
