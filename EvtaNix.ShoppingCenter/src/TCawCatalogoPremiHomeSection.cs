/*
 * Carries one CatalogoPremiAPunti home-section row: punti, date, selezionati and info seed
 * settable properties, SectionType is fixed and IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;
public class TCawCatalogoPremiHomeSection(int punti,
    string date,
    int selezionati,
    string info) : ICawHomeSection, ITableItem
{

    public CollectAndWinHomeSectionTypeEnum SectionType => CollectAndWinHomeSectionTypeEnum.CatalogoPremiAPunti;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public int Punti { get; set; } = punti;
    public string Date { get; set; } = date;
    public int Selezionati { get; set; } = selezionati;
    /// <summary>
    /// No fields hold resources, so there is nothing to release.
    /// </summary>
    public void DisposeEx()
    {
    }
}
