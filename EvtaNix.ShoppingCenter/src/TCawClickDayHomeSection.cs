/*
 * Carries one ClickDay home-section row that, unlike the other home sections here, keeps no date;
 * three constructor values seed settable properties and IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;
public class TCawClickDayHomeSection(int punti,
    int selezionati,
    string info) : ICawHomeSection, ITableItem
{
    public CollectAndWinHomeSectionTypeEnum SectionType => CollectAndWinHomeSectionTypeEnum.ClickDay;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public int Punti { get; set; } = punti;
    public int Selezionati { get; set; } = selezionati;
    public void DisposeEx() { }
}
