/*
 * Contract for a data service refreshed through an awaitable Update call.
 */
using System.Threading.Tasks;

namespace EvtaNix.ShoppingCenter.Models
{
    public interface IDataService
    {
        Task Update();
    }
}
