/*
 * Adapts a typed enumerator over string-to-JsonData pairs to the non-generic
 * IDictionaryEnumerator, so callers see each pair as a DictionaryEntry in the order the wrapped
 * enumerator yields them. Every member forwards to that enumerator, so MoveNext must return true
 * before Current, Key or Value is read.
 */
using System.Collections;
using System.Collections.Generic;


namespace LitJson
{
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator
    {
        IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;


        public object Current
        {
            get { return Entry; }
        }

        /// <summary>
        /// A new DictionaryEntry is built from the current pair on each read.
        /// </summary>
        public DictionaryEntry Entry
        {
            get
            {
                KeyValuePair<string, JsonData> curr = list_enumerator.Current;
                return new DictionaryEntry(curr.Key, curr.Value);
            }
        }

        public object Key
        {
            get { return list_enumerator.Current.Key; }
        }

        public object Value
        {
            get { return list_enumerator.Current.Value; }
        }


        public OrderedDictionaryEnumerator(
            IEnumerator<KeyValuePair<string, JsonData>> enumerator)
        {
            list_enumerator = enumerator;
        }


        public bool MoveNext()
        {
            return list_enumerator.MoveNext();
        }

        public void Reset()
        {
            list_enumerator.Reset();
        }
    }
}
