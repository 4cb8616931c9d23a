using System.Collections.Generic;

namespace LorriMex.HTMLParser
{
    public class HTMLTagList : List<HTMLTag>
    {
        public HTMLTag Last()
        {
            // We'd never call this without having an item in there
            System.Diagnostics.Debug.Assert(Count > 0);

            return this[Count - 1];
        }

        public HTMLTag Pop()
        {
            HTMLTag h = Last();
            RemoveAt(Count - 1);

            return h;
        }
    }
}
