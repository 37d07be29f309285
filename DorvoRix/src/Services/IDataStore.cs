/*
 * Generic asynchronous CRUD contract over items of T keyed by a string id; GetItemsAsync takes an
 * optional forceRefresh flag that defaults to false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
