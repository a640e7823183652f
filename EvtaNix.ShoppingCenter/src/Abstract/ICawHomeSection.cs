/*
 * Table item contract exposing a read-only section type and a settable Info string.
 */
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Abstract
{
	public interface ICawHomeSection : ITableItem
	{
		Enums.CollectAndWinHomeSectionTypeEnum SectionType { get; }
		string Info { get; set; }
	}
}
