/*
 * Describes kinds of HTML tags with fixed flags, and a document that holds a root node, a
 * catalogue of tag kinds, two lookup tables keyed by CSS class and by id, and the page's title and
 * address. The document constructor fills the catalogue first, then creates the empty tables and a
 * root node. All properties have private setters, so only the constructors set them.
 */
using System;

namespace LorriMex.HTMLParser {
    public class HTMLTagType {
        public string Name { get; private set; }

        public HTMLTagList Tags { get; private set; }

        public bool UselessIfEmpty { get; private set; }

        public bool SelfCloser { get; private set; }

        public bool OftenLeftOpen { get; private set; }

        public bool Remove { get; private set; }

        /// <summary>
        /// The name is stored lower-cased, so "DIV" and "div" give the same Name, and a null name
        /// throws here. Flags left out default to false and cannot change later, and each kind
        /// starts with its own empty Tags list.
        /// </summary>
        public HTMLTagType(string Name, bool UselessIfEmpty = false, bool SelfCloser = false, bool Remove = false, bool OftenLeftOpen = false) {
            this.Name = Name.ToLower();
            this.UselessIfEmpty = UselessIfEmpty;
            this.SelfCloser = SelfCloser;
            this.Remove = Remove;
            this.OftenLeftOpen = OftenLeftOpen;
            Tags = new HTMLTagList();
        }

        public override string ToString() {
            return Name;
        }
    }

    public class HTMLDOM {
        public HTMLTag Root { get; private set; }

        public HTMLTagTypeList TagTypes { get; private set; }

        public HTMLNamedTagListList CSSClassTags { get; private set; }

        public HTMLNamedTagListList IdTags { get; private set; }

        public string Title { get; private set; }

        public string URL { get; private set; }

        public HTMLDOM(string Title, string URL) {
            BuildDefaultTags();
            CSSClassTags = new HTMLNamedTagListList();
            IdTags = new HTMLNamedTagListList();
            this.Title = Title;
            this.URL = URL;
            // The root's kind is created here and never added to TagTypes, so it stays outside the
            // catalogue.
            Root = new HTMLTag(new HTMLTagType("whole document"), null, "", "", "");
        }

        private void BuildDefaultTags() {
            TagTypes = new HTMLTagTypeList();

            TagTypes.Add(new HTMLTagType("p"));
            TagTypes.Add(new HTMLTagType("div"));
            TagTypes.Add(new HTMLTagType("span"));

            TagTypes.Add(new HTMLTagType("table", false, false));
            TagTypes.Add(new HTMLTagType("tr", false, false));
            TagTypes.Add(new HTMLTagType("td", false, false));

            // Of the built-in kinds, li is the only one marked both useless when empty and often
            // left open.
            TagTypes.Add(new HTMLTagType("li", true, false, false, true));

            // The inline formatting kinds b, strong, i, em, u and font are marked Remove, and so
            // is br, which is also self-closing.
            TagTypes.Add(new HTMLTagType("b", false, false, true));
            TagTypes.Add(new HTMLTagType("strong", false, false, true));
            TagTypes.Add(new HTMLTagType("i", false, false, true));
            TagTypes.Add(new HTMLTagType("em", false, false, true));
            TagTypes.Add(new HTMLTagType("u", false, false, true));

            TagTypes.Add(new HTMLTagType("font", false, false, true));
            TagTypes.Add(new HTMLTagType("img", false, true));
            TagTypes.Add(new HTMLTagType("br", false, true, true));

            TagTypes.Add(new HTMLTagType("link", false, true));
            TagTypes.Add(new HTMLTagType("input", false, true));
            TagTypes.Add(new HTMLTagType("param", false, true));
        }
    }
}
