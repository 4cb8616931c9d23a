/*
 * List of IdItem-derived items with a linear FindId returning the first item whose AreYou accepts
 * the id, or null; the copy constructor shares the same items.
 */
using System.Collections.Generic;
using LorriMex;

namespace SupermarketSweep
{
    public class IdItemList<T> : List<T> where T : IdItem
    {
        public T FindId(int Id)
        {
            foreach (T Item in this)
            {
                if (Item.AreYou(Id))
                    return Item;
            }

            return null;
        }

        public IdItemList() { }

        public IdItemList(IdItemList<T> List)
        {
            AddRange(List);
        }
    }
}
