/*
 * Checks the in-memory MockDataStore, which starts with six items: adding, updating, deleting and
 * getting by id, an update of an unknown id that adds the item, and a delete of an unknown id that
 * reports true but removes nothing.
 */
using System.Linq;
using System.Threading.Tasks;
using Norraro.Models;
using Norraro.Services;
using Xunit;

namespace Norraro.Tests
{
    public class MockDataStoreTests
    {
        [Fact]
        public async Task AddsUpdatesDeletesAndGetsItemsInMemory()
        {
            // A new store per test, so every count starts from the six seeded items.
            var store = new MockDataStore();
            Assert.Equal(6, (await store.GetItemsAsync()).Count());

            Assert.True(await store.AddItemAsync(new Item { Id = "settimo", Text = "Seventh item" }));
            Assert.Equal("Seventh item", (await store.GetItemAsync("settimo")).Text);

            // Updating the existing id replaces its text without adding an entry, so the count is
            // 7 only because of the earlier add.
            Assert.True(await store.UpdateItemAsync(new Item { Id = "settimo", Text = "Changed item" }));
            Assert.Equal("Changed item", (await store.GetItemAsync("settimo")).Text);
            Assert.Equal(7, (await store.GetItemsAsync()).Count());

            Assert.True(await store.DeleteItemAsync("settimo"));
            Assert.Null(await store.GetItemAsync("settimo"));
            Assert.Equal(6, (await store.GetItemsAsync()).Count());
        }

        [Fact]
        public async Task UpdatingAnUnknownIdAddsItAndDeletingOneRemovesNothing()
        {
            var store = new MockDataStore();

            // The delete reports success even though no item has that id, and the count stays at
            // six.
            Assert.True(await store.DeleteItemAsync("nessuno"));
            Assert.Equal(6, (await store.GetItemsAsync()).Count());

            Assert.True(await store.UpdateItemAsync(new Item { Id = "nuovo", Text = "New item" }));
            Assert.Equal(7, (await store.GetItemsAsync()).Count());
            Assert.Equal("New item", (await store.GetItemAsync("nuovo")).Text);
        }
    }
}
