/*
 * Container nodes of a small JSON tree: JSONArray keeps children in a list and JSONClass in a
 * string-keyed dictionary. Both override JSONNode's indexers, Add, Remove, child enumeration, text
 * output and binary serialization. Reading a missing entry returns a JSONLazyCreator bound to the
 * container instead of null. JSON.Parse forwards to JSONNode.Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimpleJSON {
	public class JSONArray : JSONNode, IEnumerable {
		private List<JSONNode> m_List = new List<JSONNode>();

		public JSONArray() { }

		/// <summary>
		/// Out-of-range reads return a lazy creator rather than throwing. Out-of-range writes
		/// append, so a[5] = x on a two-element list puts x at index 2.
		/// </summary>
		public override JSONNode this[int aIndex] {
			get {
				if(aIndex<0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this);
				return m_List[aIndex];
			}
			set {
				if(aIndex<0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
					m_List[aIndex] = value;
			}
		}
 		/// <summary>
 		/// Keys are ignored here: reads give a lazy creator bound to the array and writes append,
 		/// as Add does with its aKey.
 		/// </summary>
 		public override JSONNode this[string aKey] {
			get { return new JSONLazyCreator(this); }
			set { m_List.Add(value); }
		}

		public override int Count {
			get { return m_List.Count; }
		}
 		
 		public override void Add(string aKey, JSONNode aItem){
			m_List.Add(aItem);
		}

		public override JSONNode Remove(int aIndex) {
			if(aIndex < 0 || aIndex >= m_List.Count)
				return null;
			var tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		public override JSONNode Remove(JSONNode aNode) {
			m_List.Remove(aNode);
			return aNode;
		}

		public override IEnumerable<JSONNode> Childs {
			get {
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}
		public IEnumerator GetEnumerator() {
			foreach(JSONNode N in m_List)
				yield return N;
		}
		/// <summary>
		/// The length check skips the separator before the first child: after "[ " the string is
		/// two characters long, so two children a and b give "[ a, b ]".
		/// </summary>
		public override string ToString() {
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += N.ToString();
			}
			tmp += " ]";
			return tmp;
		}
		public override string ToString(string aPrefix) {
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += N.ToString(aPrefix+"   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}
		/// <summary>
		/// Layout is a tag byte, an Int32 child count, then each child's own serialization in list
		/// order.
		/// </summary>
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Array);
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}
	// End of JSONArray

	public class JSONClass : JSONNode, IEnumerable {
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		
		public JSONClass() {}

		/// <summary>
		/// A missing key reads as a lazy creator carrying that key, while assignment adds or
		/// replaces the entry.
		/// </summary>
		public override JSONNode this[string aKey] {
			get {
				if (m_Dict.ContainsKey(aKey))
					return m_Dict[aKey];
				else
					return new JSONLazyCreator(this, aKey);
			}
			set {
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}

		/// <summary>
		/// Positional access walks the dictionary with ElementAt, so it takes linear time and
		/// follows the dictionary's enumeration order. Out-of-range reads give null here, unlike
		/// the string indexer.
		/// </summary>
		public override JSONNode this[int aIndex] {
			get {
				if(aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				return m_Dict.ElementAt(aIndex).Value;
			}
			set {
				if(aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}

		public override int Count {
			get { return m_Dict.Count; }
		}
 		
 		/// <summary>
 		/// A null or empty key gets a fresh GUID string, so keyless adds never collide. Any other
 		/// key replaces an existing entry.
 		/// </summary>
 		public override void Add(string aKey, JSONNode aItem){
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
						m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}
		
		public override JSONNode Remove(string aKey) {
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}
		
		public override JSONNode Remove(int aIndex) {
			if(aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		
		/// <summary>
		/// Removes the first entry whose value compares equal with ==. When none matches, First
		/// throws and the catch returns null.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode) {
			try
			{
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}
		public override IEnumerable<JSONNode> Childs {
			get {
				foreach(KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		/// <summary>
		/// Unlike Childs, this yields KeyValuePair entries, so a foreach over the object sees the
		/// keys as well.
		/// </summary>
		public IEnumerator GetEnumerator() {
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}
		public override string ToString() {
			string tmp = "{";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				// "{" is one character, so the comma appears only once an entry has been appended.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value.ToString();
			}
			tmp += "}";
			return tmp;
		}
		public override string ToString(string aPrefix) {
			string tmp = "{ ";
			foreach (KeyValuePair<string, JSONNode> N in m_Dict) {
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}
		/// <summary>
		/// After the tag byte and Int32 count, each entry is written as a BinaryWriter
		/// length-prefixed key string followed by the value's serialization.
		/// </summary>
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write(m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
	}
	// End of JSONClass

	public static class JSON {
		public static JSONNode Parse(string aJSON) {
			return JSONNode.Parse(aJSON);
		}
	}
}
