/*
 * Tests the lists indexed by id and by name. A list copied from another finds the same objects by
 * id. The named list keeps its lookups by case-insensitive name and by id in step through insert,
 * remove and id changes.
 */
using LorriMex;
using SupermarketSweep;
using Xunit;

namespace Tests
{
    public class SupermarketSweepTests
    {
        [Fact]
        public void IdItemListFindsById()
        {
            IdItemList<IdItem> List = new IdItemList<IdItem> { new IdItem { Id = 1 }, new IdItem { Id = 2 } };
            IdItemList<IdItem> Copy = new IdItemList<IdItem>(List);

            Assert.Same(List[1], Copy.FindId(2));
            Assert.Null(Copy.FindId(3));
        }

        [Fact]
        public void IdNamedItemListKeepsNamesAndIdsIndexed()
        {
            IdNamedItem Apple = new IdNamedItem { Id = 1, Name = "Apple" };
            IdNamedItem Pear = new IdNamedItem { Id = 2, Name = "Pear" };
            IdNamedItem Plum = new IdNamedItem { Id = 3, Name = "Plum" };
            IdNamedItemList<IdNamedItem> List = new IdNamedItemList<IdNamedItem>();
            List.AddRange(new[] { Apple, Pear });
            List.Insert(0, Plum);

            Assert.Same(Apple, List.FindName("APPLE"));
            Assert.Same(Plum, List.FindId(3));

            List.Remove(Apple);
            // Plum is still at index 0 from the earlier Insert, so RemoveAt drops Plum and leaves
            // only Pear.
            List.RemoveAt(0);
            Assert.Equal(new[] { Pear }, List);
            Assert.Null(List.FindName("apple"));
            Assert.Null(List.FindId(3));

            Pear.Id = 20;
            // The Id is changed first and the old id, 2, is passed in, so the list can move Pear
            // to its new key.
            List.IdHasChanged(2, Pear);
            Assert.Null(List.FindId(2));
            Assert.Same(Pear, List.FindId(20));
        }

        [Fact]
        public void IdNamedItemListTellsApartItemsOfOneName()
        {
            IdNamedItem Milk = new IdNamedItem { Id = 1, Name = "Milk" };
            IdNamedItem OtherMilk = new IdNamedItem { Id = 2, Name = "milk" };
            IdNamedItemList<IdNamedItem> List = new IdNamedItemList<IdNamedItem> { Milk, OtherMilk };

            // Names that differ only in case share one key, and the filter chooses between the
            // items. Removing one item leaves the other findable.
            Assert.Same(OtherMilk, List.FindName("Milk", Item => Item.Id == 2));
            Assert.Null(List.FindName("Milk", Item => Item.Id == 3));

            List.Remove(Milk);
            Assert.Same(OtherMilk, List.FindName("MILK"));
        }
    }
}
