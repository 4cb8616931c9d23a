/*
 * Most-recently-used list: Push removes every existing copy of the item, inserts it at the front
 * and trims from the end to MaxItems, default 8; lowering MaxItems trims at once.
 */
using System.Collections.Generic;

namespace LorriMex
{
    public class MRUList<T> : List<T>
    {
        private int _MaxItems = 8;

        public int MaxItems
        {
            get { return _MaxItems;  }
            set { _MaxItems = value; Cull(); }
        }

        public void Push(T Item)
        {
            int i;
            while ((i = IndexOf(Item)) != -1)
            {
                RemoveAt(i);
            }

            Insert(0, Item);
            
            Cull();
        }

        private void Cull()
        {
            while (Count>0 && Count>_MaxItems) RemoveAt(Count - 1);
        }
    }
}
