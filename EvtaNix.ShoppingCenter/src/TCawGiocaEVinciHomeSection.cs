/*
 * Carries one GiocaEVinci home-section row that keeps a start and an end date as separate strings;
 * the five constructor values seed settable properties and IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;
public class TCawGiocaEVinciHomeSection(int giocate,
    int selezionati,
    string dataInizio,
    string dataFine,
    string info) : ICawHomeSection, ITableItem
{
    public CollectAndWinHomeSectionTypeEnum SectionType => CollectAndWinHomeSectionTypeEnum.GiocaEVinci;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public int Giocate { get; set; } = giocate;
    /// <summary>
    /// Kept as raw text; this class never parses it.
    /// </summary>
    public string DataInizio { get; set; } = dataInizio;
    public string DataFine { get; set; } = dataFine;
    public int Selezionati { get; set; } = selezionati;
    public void DisposeEx()
    {
    }
}
