/*
 * Carries one cash-back home-section row: the four constructor values seed settable properties,
 * SectionType is fixed at CashBack and IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;
public class TCawCashBackHomeSection(double euro,
    string date,
    int selezionati,
    string info) : ICawHomeSection, ITableItem
{
    public CollectAndWinHomeSectionTypeEnum SectionType => CollectAndWinHomeSectionTypeEnum.CashBack;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public double Euro { get; set; } = euro;
    public string Date { get; set; } = date;
    public int Selezionati { get; set; } = selezionati;
    /// <summary>
    /// Nothing to release, so the body is empty.
    /// </summary>
    public void DisposeEx()
    {
    }
}
