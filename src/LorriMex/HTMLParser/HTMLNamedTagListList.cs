/*
 * Groups tag lists under case-insensitive names; FindNameOrAdd returns the existing list or
 * appends a new one, so each name maps to one list.
 */
using System;
using System.Collections.Generic;

namespace LorriMex.HTMLParser
{
    public class HTMLNamedTagListList : List<HTMLNamedTagList>
    {
        public HTMLNamedTagList FindNameOrAdd(string Name)
        {
            HTMLNamedTagList h = FindName(Name);
            if (h == null)
            {
                h = new HTMLNamedTagList(Name);
                Add(h);
            }

            return h;
        }

        public HTMLNamedTagList FindName(string Name)
        {
            // A linear scan, so the first list added under a name wins.
            foreach (HTMLNamedTagList h in this)
            {
                if (h.Name.Equals(Name, StringComparison.OrdinalIgnoreCase))
                    return h;
            }

            return null;
        }
    }
}
