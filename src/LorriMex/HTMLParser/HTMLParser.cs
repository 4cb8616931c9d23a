/*
 * Builds an HTMLDOM tree from an HTML string in one forward pass, with _Pos as the cursor that
 * every helper reads and advances. Parse keeps a stack of open tags whose top is always Cur. An
 * opening tag becomes a child of Cur and is pushed unless it ends with "/>" or its type is a
 * self-closer. A closing tag pops only when it matches Cur, text outside tags goes to Cur, and
 * kept tags are indexed by class and id.
 */
using System;
using System.Collections.Generic;

namespace LorriMex.HTMLParser
{
    public class HTMLParser
    {
        private string _Text;
        private int _Pos;
        private int _TextLen;
        private string _Url;

        public HTMLParser(string Text, string Url)
        {
            _Text = Text;
            _TextLen = Text.Length;
            _Url = Url;
        }

        /// <summary>
        /// Returns up to n characters from Pos, cut short at the end of the text, or an empty
        /// string when Pos is past it; e.g. on 10 characters StrAt(8, 3) gives the last 2.
        /// </summary>
        private string StrAt(int Pos, int n)
        {
            if (Pos + n > _TextLen)
            {
                if (Pos < _TextLen)
                    return _Text.Substring(Pos, _TextLen - Pos);
                return "";
            }
            else
                return _Text.Substring(Pos, n);
        }

        private string Peek(int n)
        {
            return StrAt(_Pos, n);
        }

        private bool EOF()
        {
            return _Pos >= _TextLen;
        }

        private char NextChar()
        {
            return _Text[_Pos++];
        }

        private char NextAndPeek()
        {
            _Pos++;
            return PeekNextChar();
        }

        private void SkipEOL()
        {
            while (!EOF())
            {
                char Ch = NextChar();
                if (Ch == '\n')
                    return;
            }
        }

        private char PeekNextChar()
        {
            if (EOF())
                return '\0';
            return _Text[_Pos];
        }

        private void SkipWhite()
        {
            while (Char.IsWhiteSpace(PeekNextChar())) NextChar();
        }

        /// <summary>
        /// Reads a run of letters, digits, '-', '_', '$' and '@'; when the current character is
        /// none of these it returns an empty string and the cursor stays put.
        /// </summary>
        private string NextIdent()
        {
            char Ch = PeekNextChar();
            string s = "";

            while (Char.IsLetterOrDigit(Ch) || Ch == '-' || Ch == '_' || Ch == '$' || Ch=='@')
            {
                s += Ch;
                Ch = NextAndPeek();
            }

            return s;
        }

        /// <summary>
        /// A value is either an identifier-style run or a quoted string that ends at its matching
        /// quote, a line break or the end of text; any other first character yields an empty string
        /// without moving the cursor.
        /// </summary>
        private string NextValue()
        {
            char Ch = PeekNextChar();
            string s = "";

            if (Char.IsLetterOrDigit(Ch) || Ch == '-' || Ch == '_' || Ch == '$' || Ch=='@')
            {
                while (Char.IsLetterOrDigit(Ch) || Ch == '-' || Ch == '_' || Ch == '$' || Ch == '@') 
                {
                    s += Ch;
                    Ch = NextAndPeek();
                }
            }
            else if (Ch == '"' || Ch == '\'')
            {
                char Term = Ch;
                Ch = NextAndPeek();
                while (!EOF() && Ch!='\r' && Ch!='\n' && Ch != Term)
                {
                    // A backslash before the quote character yields the quote and scanning
                    // continues, e.g. 'it\'s' reads as it's; other backslashes are kept as
                    // written.
                    if (Ch == '\\' && Peek(2) == "\\" + Term)
                        Ch = NextAndPeek();
                    s += Ch;
                    Ch = NextAndPeek();
                }

                if (Ch == Term) NextChar();
            }

            return s;
        }

        public HTMLDOM Parse()
        {
            HTMLTagList Tags = new HTMLTagList();
            HTMLTag Cur = null;

            HTMLDOM Out = new HTMLDOM("", _Url);
            _Pos = 0;

            Cur = Out.Root;
            Tags.Add(Cur);

            while (!EOF())
            {
                // The first character of a whitespace run falls through to be appended to Cur,
                // while SkipWhite drops the rest, so runs collapse to one character.
                char Ch = NextChar();

                if (char.IsWhiteSpace(Ch))
                    SkipWhite();

                if (Ch == '<')
                {
                    SkipWhite();
                    if (EOF())
                        break;
                    Ch = NextChar();
                    if (Ch == '/')
                    {
                        SkipWhite();
                        if (char.IsLetter(PeekNextChar()))
                        {
                            string s = NextIdent();
                            SkipWhite();
                            if (PeekNextChar() == '>')
                            {
                                NextChar();
                            }

                            // Only the innermost open tag can be closed; a closing tag that does
                            // not match it is consumed and ignored, leaving the stack as it was.
                            if (s.Equals(Cur.TagType.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                Tags.Pop();
                                Cur = Tags.Last();
                            }
                        }
                    }
                    else if (Char.IsLetter(Ch))
                    {
                        HTMLPropertyList Properties = new HTMLPropertyList();

                        // The first letter was already consumed by NextChar, so it is put back in
                        // front of the rest of the name.
                        string TagName = Ch + NextIdent();
                        HTMLTagType Type = Out.TagTypes.FindOrAdd(TagName);

                        string Class = null;
                        string Id = null;

                        SkipWhite();
                        while (!EOF() && PeekNextChar() != '>' && Peek(2) != "/>")
                        {
                            if (Char.IsLetter(PeekNextChar()))
                            {
                                string Value = "";
                                string s = NextIdent();
                                SkipWhite();
                                if (PeekNextChar() == '=')
                                {
                                    NextChar();
                                    SkipWhite();
                                    Value = NextValue();
                                    if (s.Equals("class", StringComparison.OrdinalIgnoreCase))
                                        Class = Value;
                                    else if (s.Equals("id", StringComparison.OrdinalIgnoreCase))
                                        Id = Value;
                                }
                                // An attribute without '=' is stored with an empty value; class
                                // and id are also kept aside for the tag's fields and the DOM
                                // indexes.
                                Properties.Add(new HTMLProperty(s, Value));
                            }
                            else
                                NextChar();
                            SkipWhite();
                        }

                        bool NeedsCloser = true;
                        if (Peek(2) == "/>")
                        {
                            NextChar();
                            NextChar();
                            NeedsCloser = false;
                        }
                        else if (PeekNextChar() == '>') NextChar();

                        // Tags of a Remove type are not built, so anything inside them attaches to
                        // the enclosing tag.
                        if (!Type.Remove)
                        {
                            HTMLTag h = new HTMLTag(Type, Cur, Class, Id, "");
                            h.Properties.AddRange(Properties);
                            // With OftenLeftOpen, a new tag of the same type as Cur closes Cur
                            // first and is re-parented, so two unclosed tags of that type become
                            // siblings rather than parent and child.
                            if (h.TagType.OftenLeftOpen && h.TagType == Cur.TagType)
                            {
                                Tags.Pop();
                                Cur = Tags.Last();
                                h.Parent = Cur;
                            }
                            Cur.Children.Add(h);
                            if (NeedsCloser && !Type.SelfCloser)
                            {
                                Tags.Add(h);
                                Cur = h;
                            }

                            // The whole attribute value is the index key, so class="a b" is filed
                            // under the single name a b.
                            if (Class != null)
                                Out.CSSClassTags.FindNameOrAdd(Class).Add(h);

                            if (Id != null)
                                Out.IdTags.FindNameOrAdd(Id).Add(h);
                        }
                    }
                    else if (Ch == '!' && Peek(2) == "--")
                    {
                        while (!EOF() && Peek(3) != "-->")
                        {
                            NextChar();
                        }

                        if (!EOF())
                        {
                            NextChar(); NextChar(); NextChar();
                        }
                    }
                }
                else
                {
                    // Text goes to the innermost open tag, so text after a child tag joins the
                    // parent's Txt rather than forming a node.
                    Cur.Append(Ch);
                }
            }

            return Out;
        }
    }
}
