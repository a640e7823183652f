/*
 * Page contract that adds one call to build the page's view and controls.
 */
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Abstract
{
	public interface IPageView : IPage
	{
		void CreateViewAndControls();
	}
}
