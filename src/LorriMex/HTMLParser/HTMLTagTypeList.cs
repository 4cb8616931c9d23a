/*
 * Registry of tag types matched by case-insensitive name; FindOrAdd returns the existing type or
 * adds a new one built with false for each of its four boolean arguments.
 */
using System;
using System.Collections.Generic;

namespace LorriMex.HTMLParser
{
    public class HTMLTagTypeList : List<HTMLTagType>
    {
        public HTMLTagType FindOrAdd(string Tag)
        {
            HTMLTagType Type = FindTag(Tag);
            if (Type == null)
            {
                Type = new HTMLTagType(Tag, false, false, false, false);
                Add(Type);
            }

            return Type;
        }

        public HTMLTagType FindTag(string Tag)
        {
            foreach (HTMLTagType h in this)
            {
                if (h.Name.Equals(Tag, StringComparison.OrdinalIgnoreCase))
                    return h;
            }

            return null;
        }
    }
}
