/*
 * Tests string and list extensions, number parsing and formatting, file helpers, query string
 * editing, the most-recently-used list and StringList. The culture is set to invariant where
 * decimal points matter, so the expected text is the same on any machine.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using LorriMex;
using Xunit;

namespace Tests
{
    public class LorriMexTests
    {
        [Fact]
        public void SlicingGivesShorterOrEmptyText()
        {
            // Slices are cut down to the text's length instead of throwing, and null counts as
            // empty text.
            Assert.Equal("abc", "abc".Left(5));
            Assert.Equal("ab", "abc".Left(2));
            Assert.Equal("", "abc".Left(0));
            Assert.Equal("", ((string)null).Right(2));
            Assert.Equal("llo", "hello".Right(3));
            Assert.Equal("hello", "hello".Right(9));
            Assert.Equal("el", "hello".Mid(1, 2));
            Assert.Equal("lo", "hello".Mid(3, 10));
            Assert.Equal("bc", "abc".Mid(1));
            Assert.Equal("", "abc".Mid(3));
        }

        [Fact]
        public void EmptinessPeekAndIntersection()
        {
            List<int> Stack = new List<int> { 1, 2, 3 };

            Assert.True("".IsEmpty());
            Assert.True("a".IsNotEmpty());
            Assert.True(new List<int>().IsEmpty());
            Assert.True(Stack.IsNotEmpty());
            // Peek reads from the end: depth 0 is the last item, depth 2 is the first, and depth 3
            // is past the start and throws.
            Assert.Equal(3, Stack.Peek());
            Assert.Equal(1, Stack.Peek(2));
            Assert.Throws<ArgumentOutOfRangeException>(() => Stack.Peek(3));
            // Rectangles that only touch count as intersecting: the first ends at x 10, where the
            // second starts.
            Assert.True(Extensions.IntersectsWith(new Rectangle(0, 0, 10, 10), new Rectangle(10, 0, 5, 5)));
            Assert.False(Extensions.IntersectsWith(new Rectangle(0, 0, 10, 10), new Rectangle(0, 11, 5, 5)));
        }

        [Fact]
        public void NumbersFallBackToTheDefault()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal(42, Util.StrToIntDef("42", 7));
            // Text that is not a whole number, or null, gives the default.
            Assert.Equal(7, Util.StrToIntDef("12.5", 7));
            Assert.Equal(7, Util.StrToIntDef(null, 7));
            Assert.Equal(2.5, Util.StrToDoubleDef("2.5", 1));
            Assert.Equal(1, Util.StrToDoubleDef("", 1));
            Assert.True(Util.IsNumeric("-3.5"));
            Assert.False(Util.IsNumeric("3x"));
            Assert.Equal(0.5, Util.DivideInts(1, 2));
            Assert.Equal(2, Util.MinOf(2, 3));
            Assert.Equal(3, Util.MaxOf(2, 3));
        }

        [Fact]
        public void MemoryAndMoneyText()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal("4999", Util.FormatMemory(4999));
            // The thresholds seen here: 4999 stays in bytes, and 5000 switches to KB, shown as 4
            // (5000/1024 = 4.88). 999999 gives 976KB. From a million bytes MB is used, shown as
            // 1.0 for 0.95 MB and as 9 for 9.54 MB.
            Assert.Equal("4KB", Util.FormatMemory(5000));
            Assert.Equal("976KB", Util.FormatMemory(999999L));
            Assert.Equal("1.0MB", Util.FormatMemory(1000000));
            Assert.Equal("9MB", Util.FormatMemory(10000000L));
            Assert.Equal("3.46", Util.FormatMoney(3.456));
            Assert.Equal("2.00", Util.FormatMoney(2));
        }

        [Fact]
        public void FileHelpers()
        {
            string Path = System.IO.Path.GetTempFileName();
            File.WriteAllText(Path, "12345");

            Assert.Equal("c:\\foo\\file.txt", Util.JoinPathAndName("c:\\foo", "file.txt"));
            // A trailing backslash on the folder is not doubled, and an empty folder leaves the
            // name alone.
            Assert.Equal("c:\\foo\\file.txt", Util.JoinPathAndName("c:\\foo\\", "file.txt"));
            Assert.Equal("file.txt", Util.JoinPathAndName("", "file.txt"));
            Assert.Equal(5, Util.FileSize(Path));
            File.Delete(Path);
            Assert.Equal(-1, Util.FileSize(Path));
        }

        [Fact]
        public void QueryArgsAreRestrictedAndRead()
        {
            string Url = "http://shop/list?b=2&c=3&a=1";

            // Only the listed names are kept, sorted by name. Listed names that the URL lacks,
            // such as z, are left out.
            Assert.Equal("http://shop/list?a=1&b=2",
                         InternetUtils.RestrictQueryArgs(Url, new StringList(new[] { "a", "z", "b" })));
            // Values are expected back in lower-case hex encoding, and a repeated name keeps both
            // of its values in their order.
            Assert.Equal("http://shop/list?q=a%26b%3dc+d%23e&t=1&t=2",
                         InternetUtils.RestrictQueryArgs("http://shop/list?t=1&q=a%26b%3Dc+d%23e&t=2", new StringList(new[] { "q", "t" })));
            Assert.Equal("http://shop/list", InternetUtils.RestrictQueryArgs("http://shop/list", new StringList()));
            Assert.Equal("3", InternetUtils.ReturnQueryArg(Url, "c"));
            Assert.Null(InternetUtils.ReturnQueryArg(Url, "z"));
            Assert.Null(InternetUtils.ReturnQueryArg("http://shop/list", "c"));
        }

        [Fact]
        public void MRUListMovesPushedItemToTheFront()
        {
            MRUList<string> List = new MRUList<string> { MaxItems = 3 };
            List.Add("a");
            List.Add("a");
            List.Push("b");
            // Push removes every copy of an item before putting it in front. The two a entries
            // from Add become one: b,a,a turns into a,b.
            List.Push("a");
            Assert.Equal(new[] { "a", "b" }, List);

            List.Push("c");
            List.Push("d");
            Assert.Equal(new[] { "d", "c", "a" }, List);

            // Lowering MaxItems trims the list at once, from the end.
            List.MaxItems = 1;
            Assert.Equal(new[] { "d" }, List);
        }

        [Fact]
        public void StringListTakesEachElementsText()
        {
            Assert.Equal(new[] { "3", "x", "True" }, new StringList(new object[] { 3, "x", true }));
        }
    }
}
