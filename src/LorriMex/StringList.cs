/*
 * List of strings whose Array constructor fills it with each element's ToString text in
 * enumeration order.
 */
using System;
using System.Collections.Generic;

namespace LorriMex
{
    public class StringList : List<string>
    {
        public StringList()
        {
        }

        public StringList(Array OneD)
        {
            foreach (object o in OneD)
                Add(o.ToString());
        }
    }
}
