/*
 * Carries one Scontrino row of the punti sections: titolo, sommario, date and info seed settable
 * properties, SectionType is fixed at Scontrino and IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;
public class TCawScontrinoPuntiSection(string titolo,
    string sommario,
    string date,
    string info) : ICawPuntiSection, ITableItem
{
    public CollectAndWinPuntiSectionTypeEnum SectionType => CollectAndWinPuntiSectionTypeEnum.Scontrino;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public string Sommario { get; set; } = sommario;
    public string Date { get; set; } = date;
    public string Titolo { get; set; } = titolo;
    public void DisposeEx()
    {
    }
}
