/*
 * Contract for table rows, flagging footers and supporting disposal.
 */
namespace EvtaNix.UI
{
    public interface ITableItem
	{
		void DisposeEx();

		bool IsFooter { get; }
	}
}
