/*
 * Contract for two awaitable badge operations, each given the owning page and a campaign id.
 */
using System.Threading.Tasks;
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Abstract
{
    public interface IBadgeManager
    {
        Task SendBroadcast(IPage owner, int campaignId);
		Task UpdatePremiDaRitirare(IPage owner, int campaignId);
	}
}
