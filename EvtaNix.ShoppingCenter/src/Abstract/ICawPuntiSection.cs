/*
 * Table item contract exposing a read-only points section type and a settable Info string.
 */
using EvtaNix.UI;

namespace EvtaNix.ShoppingCenter.Abstract
{
	public interface ICawPuntiSection : ITableItem
	{
		Enums.CollectAndWinPuntiSectionTypeEnum SectionType { get; }
		string Info { get; set; }
	}
}
