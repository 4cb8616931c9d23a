/*
 * Chained hash table from keys to reference-type values that allows several entries under one key.
 * A key's bucket is its GetHashCode masked with HashSize-1, and each bucket is a list created on
 * first use. Add appends without checking for duplicates, the Find methods return the first match
 * in insertion order or null, and FindAll returns every match.
 */
using System;
using System.Collections.Generic;

namespace LorriMex
{
    public class Hash<K,V> where V : class
    {
        private class HashItem
        {
            public K Key;
            public V Value;

            public override string ToString()
            {
                return Key.ToString() + ": " + Value.ToString();
            }
        }

        private class HashLine : List<HashItem>
        {
        }
                
        private HashLine[] _Hashes;

        private int _HashSize;
        public int HashSize
        {
            get { return _HashSize;  }
            private set { _HashSize = value; }
        }

        public Hash(int HashSize)
        {
            this.HashSize = HashSize;
            _Hashes = new HashLine[HashSize];
        }

        private int CalculateHash(K Key)
        {
            // The mask reaches every bucket only when HashSize is a power of two; e.g. with 64,
            // hash 200 gives 200 & 63 = 8. Negative hash codes still land in range because the
            // mask clears the sign bit.
            return Key.GetHashCode() & (HashSize - 1);
        }

        /// <summary>
        /// Duplicates are kept, so the same key and value can be stored twice.
        /// </summary>
        public void Add(K Key, V Value)
        {
            int h = CalculateHash(Key);

            HashLine l = _Hashes[h];
            if (l == null)
            {
                l = new HashLine();
                _Hashes[h] = l;
            }

            HashItem Item = new HashItem { Key = Key, Value = Value };
            l.Add(Item);
        }

        public V Find(K Key) 
        {
            int h = CalculateHash(Key);

            HashLine l = _Hashes[h];
            if (l == null) return null;

            foreach (HashItem Item in l)
            {
                if (Item.Key.Equals(Key))
                    return Item.Value;
            }

            return null;
        }

        /// <summary>
        /// Like Find, but passes over entries under the key whose value fails Cond.
        /// </summary>
        public V Find(K Key, Predicate<V> Cond)
        {
            int h = CalculateHash(Key);

            HashLine l = _Hashes[h];
            if (l == null) 
                return null;

            foreach (HashItem Item in l)
            {
                if (Item.Key.Equals(Key) && Cond(Item.Value))
                    return Item.Value;
            }

            return null;
        }

        public List<V> FindAll(K Key)
        {
            List<V> Out = new List<V>();

            int h = CalculateHash(Key);

            HashLine l = _Hashes[h];
            if (l == null) 
                return Out;

            foreach (HashItem Item in l)
            {
                if (Item.Key.Equals(Key))
                    Out.Add(Item.Value);
            }

            return Out;
        }

        /// <summary>
        /// Removes the entry with this key and this value, other values under the key stay
        /// </summary>
        public void Remove(K Key, V Value)
        {
            HashLine l = _Hashes[CalculateHash(Key)];
            if (l == null)
                return;

            // Only the first entry matching both key and value is removed; values compare with
            // object.Equals, so null matches null.
            int i = l.FindIndex(Item => Item.Key.Equals(Key) && Equals(Item.Value, Value));
            if (i != -1)
                l.RemoveAt(i);
        }
    }
}
