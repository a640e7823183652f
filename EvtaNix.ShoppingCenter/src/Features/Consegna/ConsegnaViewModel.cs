/*
 * View model that only holds the updater passed to its constructor. DisposeEx drops that
 * reference, and SetEvents and UnsetEvents do nothing.
 */
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.ShoppingCenter.Http.Models;

namespace EvtaNix.ShoppingCenter.Features.Consegna
{
    public partial class ConsegnaViewModel : EvtaNix.Libs.Models.IViewModel
    {
        
		IUpdater updater;

		public ConsegnaViewModel(IUpdater updater)
		{
			this.updater = updater;
		}

		public void DisposeEx()
		{
			this.updater = null;
		}

		public void SetEvents()
		{
		}

		public void UnsetEvents()
		{
		}
	}
}
