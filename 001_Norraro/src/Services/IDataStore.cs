/*
 * Read-only store contract: fetch one T by a key of type U, or list all items, where forceRefresh
 * asks the implementation to reload first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Norraro.Services
{
    public interface IDataStore<T, U>
    {
        Task<T> GetItemAsync(U id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
