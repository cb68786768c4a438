using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON {
	/// <summary>
	/// The tag byte that Serialize writes before each node.
	/// </summary>
	public enum JSONBinaryTag {
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		NullValue = 7
	}

	/// <summary>
	/// Base of every node. A node that has no children reads as empty: indexers give null, Count
	/// is 0 and writes do nothing.
	/// </summary>
	public class JSONNode {
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }

		public virtual JSONNode this[string aKey] { get { return null; } set { } }

		/// <summary>
		/// The text of a value node; "" for other nodes.
		/// </summary>
		public virtual string Value { get { return ""; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem) { }

		public virtual JSONNode Remove(string aKey) { return null; }

		public virtual JSONNode Remove(int aIndex) { return null; }

		public virtual JSONNode Remove(JSONNode aNode) { return aNode; }

		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		public override string ToString() { return "JSONNode"; }

		/// <summary>
		/// Indented text; aPrefix is the indent of the node's own line.
		/// </summary>
		public virtual string ToString(string aPrefix) { return ToString(); }

		public virtual void Serialize(BinaryWriter aWriter) { }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }

		/// <summary>
		/// Nodes compare by reference, except that a lazy creator (a missing member) equals null.
		/// </summary>
		public static bool operator ==(JSONNode a, object b) {
			if (b == null && a is JSONLazyCreator)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		public override bool Equals(object obj) { return this == obj; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Escapes quotes, backslashes and control characters for a JSON string.
		/// </summary>
		public static string Escape(string aText) {
			var sb = new StringBuilder();
			foreach (char c in aText) {
				switch (c) {
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Parses a JSON document into JSONClass, JSONArray and JSONData nodes. Malformed text
		/// throws FormatException.
		/// </summary>
		public static JSONNode Parse(string aJSON) {
			int i = 0;
			JSONNode node = ParseValue(aJSON, ref i);
			SkipSpace(aJSON, ref i);
			if (i < aJSON.Length)
				throw new FormatException("JSON parse: unexpected '" + aJSON[i] + "' at " + i);
			return node;
		}

		static JSONNode ParseValue(string s, ref int i) {
			SkipSpace(s, ref i);
			if (i >= s.Length)
				throw new FormatException("JSON parse: unexpected end");
			char c = s[i];
			if (c == '{' || c == '[') {
				JSONNode node = c == '{' ? (JSONNode)new JSONClass() : new JSONArray();
				char close = c == '{' ? '}' : ']';
				i++;
				SkipSpace(s, ref i);
				if (i < s.Length && s[i] == close) {
					i++;
					return node;
				}
				while (true) {
					string key = null;
					if (c == '{') {
						SkipSpace(s, ref i);
						if (i >= s.Length || s[i] != '"')
							throw new FormatException("JSON parse: key expected at " + i);
						key = ParseString(s, ref i);
						SkipSpace(s, ref i);
						Expect(s, ref i, ':');
					}
					node.Add(key, ParseValue(s, ref i));
					SkipSpace(s, ref i);
					if (i < s.Length && s[i] == ',') {
						i++;
						continue;
					}
					Expect(s, ref i, close);
					return node;
				}
			}
			if (c == '"')
				return new JSONData(ParseString(s, ref i));
			int start = i;
			while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.'))
				i++;
			return JSONData.FromToken(s.Substring(start, i - start));
		}

		/// <summary>
		/// Reads a quoted string starting at its opening quote and resolves its escapes.
		/// </summary>
		static string ParseString(string s, ref int i) {
			var sb = new StringBuilder();
			i++;
			while (true) {
				if (i >= s.Length)
					throw new FormatException("JSON parse: unterminated string");
				char c = s[i++];
				if (c == '"')
					return sb.ToString();
				if (c != '\\') {
					sb.Append(c);
					continue;
				}
				if (i >= s.Length)
					throw new FormatException("JSON parse: unterminated string");
				c = s[i++];
				switch (c) {
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
						i += 4;
						break;
					default: sb.Append(c); break;
				}
			}
		}

		static void SkipSpace(string s, ref int i) {
			while (i < s.Length && char.IsWhiteSpace(s[i]))
				i++;
		}

		static void Expect(string s, ref int i, char c) {
			if (i >= s.Length || s[i] != c)
				throw new FormatException("JSON parse: '" + c + "' expected at " + i);
			i++;
		}
	}
	// End of JSONNode

	/// <summary>
	/// A plain value: a string, a number, true/false or null. Numbers, booleans and null keep
	/// their text and print it bare; strings print quoted and escaped.
	/// </summary>
	public class JSONData : JSONNode {
		private string m_Data;
		private JSONBinaryTag m_Tag;

		public JSONData(string aData) {
			m_Data = aData;
			m_Tag = JSONBinaryTag.Value;
		}

		/// <summary>
		/// The node for a bare token of a document; anything but a number, true, false or null
		/// throws FormatException.
		/// </summary>
		internal static JSONData FromToken(string aToken) {
			int n;
			double d;
			var node = new JSONData(aToken);
			if (aToken == "true" || aToken == "false")
				node.m_Tag = JSONBinaryTag.BoolValue;
			else if (aToken == "null")
				node.m_Tag = JSONBinaryTag.NullValue;
			else if (int.TryParse(aToken, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
				node.m_Tag = JSONBinaryTag.IntValue;
			else if (aToken.Length > 0 && double.TryParse(aToken, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				node.m_Tag = JSONBinaryTag.DoubleValue;
			else
				throw new FormatException("JSON parse: unexpected token '" + aToken + "'");
			return node;
		}

		/// <summary>
		/// Setting the text makes the node a string.
		/// </summary>
		public override string Value {
			get { return m_Data; }
			set {
				m_Data = value;
				m_Tag = JSONBinaryTag.Value;
			}
		}

		public override string ToString() {
			if (m_Tag == JSONBinaryTag.Value)
				return "\"" + Escape(m_Data) + "\"";
			return m_Data;
		}

		public override void Serialize(BinaryWriter aWriter) {
			aWriter.Write((byte)m_Tag);
			switch (m_Tag) {
				case JSONBinaryTag.Value: aWriter.Write(m_Data); break;
				case JSONBinaryTag.IntValue: aWriter.Write(int.Parse(m_Data, CultureInfo.InvariantCulture)); break;
				case JSONBinaryTag.DoubleValue: aWriter.Write(double.Parse(m_Data, CultureInfo.InvariantCulture)); break;
				case JSONBinaryTag.BoolValue: aWriter.Write(m_Data == "true"); break;
			}
		}
	}
	// End of JSONData

	/// <summary>
	/// Stands for a member that is not there yet. It equals null; writing into it (a value, a
	/// key or an index) creates the node and puts it into the parent under the awaited key.
	/// </summary>
	public class JSONLazyCreator : JSONNode {
		private JSONNode m_Node;
		private string m_Key;

		public JSONLazyCreator(JSONNode aNode) {
			m_Node = aNode;
		}

		public JSONLazyCreator(JSONNode aNode, string aKey) {
			m_Node = aNode;
			m_Key = aKey;
		}

		void Set(JSONNode aVal) {
			m_Node.Add(m_Key, aVal);
		}

		public override JSONNode this[int aIndex] {
			get { return new JSONLazyCreator(this); }
			set {
				var tmp = new JSONArray();
				tmp.Add(null, value);
				Set(tmp);
			}
		}

		public override JSONNode this[string aKey] {
			get { return new JSONLazyCreator(this, aKey); }
			set {
				var tmp = new JSONClass();
				tmp.Add(aKey, value);
				Set(tmp);
			}
		}

		/// <summary>
		/// A null key awaits an array, any other key an object.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem) {
			JSONNode tmp = aKey == null ? (JSONNode)new JSONArray() : new JSONClass();
			tmp.Add(aKey, aItem);
			Set(tmp);
		}

		public override string Value {
			get { return ""; }
			set { Set(new JSONData(value)); }
		}

		public override string ToString() { return ""; }
	}
	// End of JSONLazyCreator
}
