/*
 * Tests a hash that can hold several values for one key, including keys that land in the same
 * line, and uses a filter on the values to choose between them.
 */
using LorriMex;
using Xunit;

namespace Tests
{
    public class HashTests
    {
        [Fact]
        public void KeysInOneLineKeepTheirOwnValues()
        {
            // 1 and 5 fall in the same line of a hash of size 4
            Hash<int, string> Hash = new Hash<int, string>(4);
            Hash.Add(1, "one");
            Hash.Add(5, "five");
            Hash.Add(1, "uno");

            Assert.Equal("one", Hash.Find(1));
            Assert.Equal("uno", Hash.Find(1, Value => Value.StartsWith("u")));
            Assert.Null(Hash.Find(5, Value => Value.StartsWith("u")));
            Assert.Equal(new[] { "one", "uno" }, Hash.FindAll(1));
            Assert.Null(Hash.Find(2));
            Assert.Empty(Hash.FindAll(2));

            // Removal needs both the key and the value. Removing 5 with uno matches nothing, so
            // five stays, while only one is removed from key 1.
            Hash.Remove(1, "one");
            Hash.Remove(5, "uno");
            Assert.Equal(new[] { "uno" }, Hash.FindAll(1));
            Assert.Equal("five", Hash.Find(5));
        }
    }
}
