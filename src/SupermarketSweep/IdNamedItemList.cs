/*
 * Mirrors the list into two Hash indexes, by lower-cased name and by id, so FindName and FindId
 * avoid a linear scan. The new Add, Insert, Remove and RemoveAt keep the indexes in step, but they
 * hide the List methods, so calls made through a List<T> reference leave the indexes unchanged.
 */
using System;
using System.Collections.Generic;
using LorriMex;

namespace SupermarketSweep
{
    public class IdNamedItemList<T> : List<T> where T : IdNamedItem
    {
        /// <summary>
        /// These 1024-bucket tables are replaced in the constructor by HashSize-sized ones.
        /// </summary>
        private Hash<string, T> _Names = new Hash<string, T>(1024);
        private Hash<int, T> _Ids = new Hash<int, T>(1024);

        public IdNamedItemList(int HashSize = 64)
        {
            _Names = new Hash<string, T>(HashSize);
            _Ids = new Hash<int, T>(HashSize);
        }

        public new void Add(T Item)
        {
            base.Add(Item);
            // Names are stored lower-cased and FindName lower-cases its argument, so name lookup
            // ignores case.
            _Names.Add(Item.Name.ToLower(), Item);
            _Ids.Add(Item.Id, Item);
        }

        public new void AddRange(IEnumerable<T> Enumerator)
        {
            foreach (T Item in Enumerator)
                Add(Item);
        }

        public new void Insert(int Index, T Item)
        {
            base.Insert(Index, Item);
            _Names.Add(Item.Name.ToLower(), Item);
            _Ids.Add(Item.Id, Item);
        }

        public new void Remove(T Item)
        {
            base.Remove(Item);
            _Names.Remove(Item.Name.ToLower(), Item);
            _Ids.Remove(Item.Id, Item);
        }

        public new void RemoveAt(int Index)
        {
            T Item = this[Index];
            base.RemoveAt(Index);
            _Names.Remove(Item.Name.ToLower(), Item);
            _Ids.Remove(Item.Id, Item);
        }

        public T FindId(int Id)
        {
            return _Ids.Find(Id);
        }

        public T FindName(string Name)
        {
            return _Names.Find(Name.ToLower());
        }

        public T FindName(string Name, Predicate<T> Cond)
        {
            return _Names.Find(Name.ToLower(), Cond);
        }

        /// <summary>
        /// Call after changing an item's Id; the old entry is removed by OldId because the item no
        /// longer reports it.
        /// </summary>
        public void IdHasChanged(int OldId, T Item)
        {
            _Ids.Remove(OldId, Item);
            _Ids.Add(Item.Id, Item);
        }
    }
}
