/*
 * Represents one element of the parsed tree: tag type, parent, children, attributes, class, id and
 * the text found directly inside it. Constructing a tag registers it in its type's Tags list, and
 * the parser fills in text through Append. The Find methods walk the subtree depth-first, adding
 * matches to a list the caller supplies. Navigate follows a slash-separated path with one selector
 * per tree level and returns the first tag that ends a full match.
 */
using System;
using System.Collections.Generic;

namespace LorriMex.HTMLParser
{
    public class HTMLTag
    {
        private HTMLTagType _TagType;
        public HTMLTagType TagType
        {
            get { return _TagType; }
            private set { _TagType = value; }
        }

        private HTMLTagList _Children;
        public HTMLTagList Children
        {
            get { return _Children; } 
            private set { _Children = value; }
        }

        private HTMLPropertyList _Properties;
        public HTMLPropertyList Properties
        {
            get { return _Properties; } 
            private set { _Properties = value; }
        }

        private string _CSSClass;
        public string CSSClass
        {
            get { return _CSSClass; }
            private set { _CSSClass = value; }
        }

        private string _DOMId;
        public string DOMId
        {
            get { return _DOMId; }
            private set { _DOMId = value; }
        }

        /// <summary>
        /// Holds only text directly inside this tag; descendants' text is gathered by TxtBelow.
        /// </summary>
        private string _Text;
        public string Txt
        {
            get { return _Text; }
            private set { _Text = value; }
        }

        private HTMLTag _Parent;
        public HTMLTag Parent
        {
            get { return _Parent; }
            // Settable so the parser can re-parent a tag after closing an open sibling of the same
            // type.
            set { _Parent = value; }
        }

        public HTMLTag(HTMLTagType Type, HTMLTag Parent, string Class, string Id, string Txt)
        {
            TagType = Type;
            Type.Tags.Add(this);
            Children = new HTMLTagList();
            Properties = new HTMLPropertyList();

            CSSClass = Class;
            DOMId = Id;

            this.Parent = Parent;

            // Initial text is trimmed but Append adds characters as given.
            if (Txt != null)
                this.Txt = Txt.Trim();
            else this.Txt = "";
        }

        public override string ToString()
        {
            string s = TagType.ToString();

            foreach (HTMLProperty p in Properties)
                s += " " + p.ToString();

            return s;
        }

        public void Append(char Ch)
        {
            Txt += Ch;
        }

        public void Append(string Str)
        {
            Txt += Str;
        }

        /// <summary>
        /// Joins this tag's text with each descendant's, depth-first, by single spaces, skipping
        /// blank results; e.g. Txt "a" with children "b" and " " gives "a b".
        /// </summary>
        public string TxtBelow()
        {
            string s = Txt;
            string s2;

            foreach (HTMLTag h in Children)
            {
                s2 = h.TxtBelow();
                if (!string.IsNullOrWhiteSpace(s2))
                    s += " " + s2;
            }

            return s;
        }

        /// <summary>
        /// Returns null when Child is absent or last; IndexOf uses the first position of Child.
        /// </summary>
        public HTMLTag NextChild(HTMLTag Child)
        {
            int n = Children.IndexOf(Child);
            if (n == -1 || n+1>=Children.Count)
                return null;

            return Children[n + 1];
        }

        public HTMLTag PreviousChild(HTMLTag Child)
        {
            int n = Children.IndexOf(Child);
            // Both -1 for an absent child and 0 for the first one fail this test.
            if (n<1)
                return null;

            return Children[n - 1];
        }

        /// <summary>
        /// Adds this tag and matching descendants in pre-order; the list is not cleared, so results
        /// from several calls accumulate.
        /// </summary>
        public void FindTags(string Tag, HTMLTagList List)
        {
            if (TagType.Name.Equals(Tag, StringComparison.OrdinalIgnoreCase))
                List.Add(this);

            foreach (HTMLTag ch in Children)
            {
                ch.FindTags(Tag, List);
            }
        }

        /// <summary>
        /// With LeftMatch an id that only starts with Id also matches, e.g. "nav" finds "navbar";
        /// tags with no id never match.
        /// </summary>
        public void FindIds(string Id, bool LeftMatch, HTMLTagList List)
        {
            if(!string.IsNullOrEmpty(DOMId))
            {
                if (DOMId.Equals(Id, StringComparison.OrdinalIgnoreCase))
                    List.Add(this);
                else if (LeftMatch && DOMId.StartsWith(Id, StringComparison.OrdinalIgnoreCase))
                    List.Add(this);
            }

            foreach (HTMLTag ch in Children)
            {
                ch.FindIds(Id, LeftMatch, List);
            }
        }

        /// <summary>
        /// The whole class attribute is compared, so a tag with class "a b" matches "a" only
        /// through LeftMatch.
        /// </summary>
        public void FindClasses(string CssClassName, bool LeftMatch, HTMLTagList List)
        {
            if (!string.IsNullOrEmpty(CSSClass))
            {
                if (CSSClass.Equals(CssClassName, StringComparison.OrdinalIgnoreCase))
                    List.Add(this);
                else if (LeftMatch && CSSClass.StartsWith(CssClassName, StringComparison.OrdinalIgnoreCase))
                    List.Add(this);
            }

            foreach (HTMLTag ch in Children)
            {
                ch.FindClasses(CssClassName, LeftMatch, List);
            }
        }

        /// <summary>
        /// Case-insensitive equality, or a prefix test when Wildcard ends in '*', e.g. "item*"
        /// matches "Item3"; a '*' anywhere else is literal.
        /// </summary>
        private bool WildcardMatch(string BigBit, string Wildcard)
        {
            if (BigBit.Equals(Wildcard, StringComparison.OrdinalIgnoreCase))
                return true;
            if (Wildcard.EndsWith("*"))
            {
                if (BigBit.StartsWith(Wildcard.Substring(0, Wildcard.Length - 1), StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Level indexes the selector this tag must meet; after a match, children are tried in
        /// order for the next level and the first full match is returned.
        /// </summary>
        private HTMLTag Navigate(string[] PathNeeded, int Level)
        {
            // A leaf cannot meet the remaining selectors, so it fails at once unless this is the
            // last one.
            if (Children.Count == 0 && Level+1<PathNeeded.Length)
                return null;

            string Needed = PathNeeded[Level];

            // Time to evaluate if this is a match for the path
            bool MatchEvaluated = false;
            // Selectors: "*" or empty match anything, ".x" the class, "#x" the id, ":x" the tag
            // type name, "=x" any attribute value, "$x" any attribute name, and plain text is
            // compared with this tag's own Txt.
            if (Needed == "*" || Needed.Length==0)
            {
                MatchEvaluated = true;
            }
            else if (Needed[0] == '.' && CSSClass != null)
            {
                MatchEvaluated = WildcardMatch(CSSClass, Needed.Substring(1));
            }
            else if (Needed[0] == '#' && DOMId != null)
            {
                MatchEvaluated = WildcardMatch(DOMId, Needed.Substring(1));
            }
            else if (Needed[0] == ':')
            {
                MatchEvaluated = WildcardMatch(TagType.Name, Needed.Substring(1));
            }
            else if (Needed[0] == '=')     // By value
            {
                foreach (HTMLProperty p in Properties)
                {
                    if (WildcardMatch(p.Value, Needed.Substring(1)))
                    {
                        MatchEvaluated = true;
                        break;
                    }
                }
            }
            else if (Needed[0] == '$')     // By property
            {
                foreach (HTMLProperty p in Properties)
                {
                    if (WildcardMatch(p.Name, Needed.Substring(1)))
                    {
                        MatchEvaluated = true;
                        break;
                    }
                }
            }
            else
                MatchEvaluated = WildcardMatch(Txt, Needed);

            if (!MatchEvaluated)
                return null;

            // Did we match all the way down the chain?
            Level++;
            // Level has reached the path length, so this tag completes the chain.
            if (Level == PathNeeded.Length)
                return this;

            foreach (HTMLTag ch in Children)
            {
                HTMLTag h = ch.Navigate(PathNeeded, Level);
                if (h != null)
                    return h;
            }

            // Didn't match
            return null;
        }

        public HTMLTag Navigate(string PathNeeded)
        {
            // We're going to navigate down the tree, if each tag matches, so we add a * on to the start
            // So that we inherit the bit of the path we've missed out by the HTMLDOM pointing directly
            // To the tree root

            string PN = "*/" + PathNeeded;
            // E.g. ":div/.menu" splits into "*", ":div" and ".menu", so a child of this tag must
            // be a div whose own child has class menu.
            string[] Array = PN.Split('/');

            return Navigate(Array, 0);
        }
    }
}
