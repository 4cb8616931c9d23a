using System;
using LorriMex;
using LorriMex.HTMLParser;

namespace PageText
{
    /// <summary>
    /// Prints the text below the tag that a path finds in a page
    /// </summary>
    public class Program
    {
        public static int Main(string[] Args)
        {
            if (Args.Length < 2)
            {
                Console.Error.WriteLine("usage: PageText.exe <page address> <path>");
                return 1;
            }

            HTMLDOM Dom = new HTMLParser(Util.FetchWebPageText(Args[0]), Args[0]).Parse();
            HTMLTag Tag = Dom.Root.Navigate(Args[1]);
            if (Tag == null)
            {
                Console.WriteLine("Nothing found at " + Args[1]);
                return 0;
            }

            Console.WriteLine(Tag.TxtBelow());
            return 0;
        }
    }
}
