/*
 * Holds a tag's attributes in document order, found by case-insensitive name with the first match
 * winning; PropertyValue gives an empty string for a missing attribute.
 */
using System;
using System.Collections.Generic;

namespace LorriMex.HTMLParser
{
    public class HTMLPropertyList : List<HTMLProperty>
    {
        public string PropertyValue(string Name)
        {
            HTMLProperty p = FindName(Name);
            if (p != null)
                return p.Value;

            return "";
        }

        public HTMLProperty FindName(string Name)
        {
            foreach (HTMLProperty p in this)
            {
                if (p.Name.Equals(Name, StringComparison.OrdinalIgnoreCase))
                    return p;
            }

            return null;
        }
    }
}
