/*
 * Carries one UsaIPuntiEVinci home-section row with punti, date, selezionati and info; SectionType
 * never changes and IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;


public class TCawUsaIPuntiEVinciHomeSection(int punti,
    string date,
    int selezionati,
    string info) : ICawHomeSection, ITableItem
{
    public CollectAndWinHomeSectionTypeEnum SectionType => CollectAndWinHomeSectionTypeEnum.UsaIPuntiEVinci;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public int Punti { get; set; } = punti;
    public string Date { get; set; } = date;
    public int Selezionati { get; set; } = selezionati;
    /// <summary>
    /// Empty, as no field holds anything to release.
    /// </summary>
    public void DisposeEx()
    {
    }
}
