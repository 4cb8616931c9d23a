/*
 * Tests the HTML parser and its tag tree. A helper wraps each fragment in an html element and
 * parses it. The tests then check the tree, the class and id indexes, property lookup, path
 * navigation, the finders, sibling access and gathered text.
 */
using LorriMex.HTMLParser;
using Xunit;

namespace Tests
{
    public class HTMLParserTests
    {
        private const string Shop =
            "<div id=\"main\"><table class=\"prices\"><tr><td>Apple</td><td data-price=\"1.20\">cheap</td></tr></table>" +
            "<a href=\"x.html\">Next</a></div>";

        private static HTMLDOM Parse(string Text)
        {
            // Because of the wrapper, Root.Children[0] is the html tag and the fragment starts
            // below it. The second argument becomes Dom.URL.
            return new HTMLParser("<html>" + Text + "</html>", "http://shop/").Parse();
        }

        [Fact]
        public void ParseBuildsTheTree()
        {
            HTMLDOM Dom = Parse("<div class=\"Menu\" id=\"top\"><ul><li>One<li>Two</li></ul></div>" +
                                "<!-- <p>hidden</p> --><p title=\"say \\\"hi\\\" now\" lang=en>Hi <b>bold</b><br/>end</p>");
            HTMLTag Html = Dom.Root.Children[0];
            HTMLTag Div = Html.Children[0];
            HTMLTag Ul = Div.Children[0];
            HTMLTag P = Html.Children[1];

            Assert.Equal("http://shop/", Dom.URL);
            Assert.Equal(2, Html.Children.Count);
            // The first li is never closed, yet the test expects two sibling li tags, so opening
            // the second li must close the first.
            Assert.Equal(new[] { "One", "Two" }, Ul.Children.ConvertAll(Li => Li.Txt));
            Assert.Same(Ul, Ul.Children[1].Parent);
            Assert.Same(Div, Dom.CSSClassTags.FindName("menu")[0]);
            Assert.Same(Div, Dom.IdTags.FindName("TOP")[0]);
            Assert.Null(Dom.IdTags.FindName("main"));

            Assert.Equal("say \"hi\" now", P.Properties.PropertyValue("TITLE"));
            Assert.Equal("en", P.Properties.PropertyValue("lang"));
            Assert.Equal("", P.Properties.PropertyValue("style"));
            // The test expects b and br to leave no child tags under p, to have their text folded
            // into P.Txt, and to leave no tag listed for b in TagTypes.
            Assert.Empty(P.Children);
            Assert.Equal("Hi boldend", P.Txt);
            Assert.Empty(Dom.TagTypes.FindTag("b").Tags);
            Assert.DoesNotContain("hidden", Dom.Root.TxtBelow());
            // A stray < at the end must not spoil the parsing of the text before it.
            Assert.Equal("x", new HTMLParser("<p>x</p>< ", "").Parse().Root.Children[0].Txt);
        }

        [Fact]
        public void NavigateFollowsEachKindOfStep()
        {
            HTMLTag Root = Parse(Shop).Root;
            HTMLTag Div = Root.Children[0].Children[0];

            Assert.Same(Div, Root.Navigate(":html/#main"));
            // These are the step kinds seen here. :name matches a tag type, #id and .class match
            // an id or a class, and * matches any tag or ends a prefix. =text matches a property
            // value, $name matches a property name in any case, and a bare word such as next
            // matches a tag's text.
            Assert.Equal("Apple", Root.Navigate(":html/#ma*/:table/:tr/:td").Txt);
            Assert.Equal("cheap", Root.Navigate(":html/*/*/*/=1.2*").Txt);
            Assert.Equal("cheap", Root.Navigate(":html/:div/*/:tr/$DATA-price").Txt);
            Assert.Equal("Next", Root.Navigate(":html/:div/next").Txt);
            Assert.Same(Div.Children[0], Root.Navigate(":html/:div/.prices"));
            Assert.Null(Root.Navigate(":html/:div/.nothing"));
            // A path that fails at any step gives null.
            Assert.Null(Root.Navigate(":html/:div/:td/:span"));
        }

        [Fact]
        public void FindersWalkTheWholeTree()
        {
            HTMLTag Root = Parse(Shop).Root;
            HTMLTagList Tags = new HTMLTagList();
            HTMLTagList Ids = new HTMLTagList();
            HTMLTagList Classes = new HTMLTagList();

            // With the bool set to true, matching is by prefix, so ma finds main and PRI finds
            // prices. Results are added to the given list, so Classes grows from one tag to two.
            Root.FindTags("TD", Tags);
            Root.FindIds("ma", false, Ids);
            Root.FindClasses("prices", false, Classes);
            Assert.Equal(2, Tags.Count);
            Assert.Empty(Ids);
            Assert.Single(Classes);

            Root.FindIds("ma", true, Ids);
            Root.FindClasses("PRI", true, Classes);
            Assert.Equal("div", Ids[0].TagType.Name);
            Assert.Equal(2, Classes.Count);
        }

        [Fact]
        public void SiblingsTextAndDescription()
        {
            HTMLTag Div = Parse(Shop).Root.Children[0].Children[0];
            HTMLTag First = Div.Children[0];
            HTMLTag Last = Div.Children[Div.Children.Count - 1];

            Assert.Equal("   Apple cheap Next", Div.TxtBelow());
            Assert.Equal("a", Div.NextChild(First).TagType.Name);
            Assert.Same(First, Div.PreviousChild(Div.Children[1]));
            Assert.Null(Div.PreviousChild(First));
            Assert.Null(Div.NextChild(Last));
            Assert.Null(Div.NextChild(Div));
            Assert.Equal("a href=\"x.html\"", Last.ToString());
        }
    }
}
