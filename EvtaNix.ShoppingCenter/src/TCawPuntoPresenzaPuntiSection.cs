/*
 * Carries one PuntoPresenza row of the punti sections, pairing brand, sommario and info text with
 * a LoyaltyPuntiViewModel reference; IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.ShoppingCenter.Managers;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;
public class TCawPuntoPresenzaPuntiSection(string brand,
    string sommario,
    string info,
    LoyaltyPuntiViewModel viewModel) : ICawPuntiSection, ITableItem
{
    public CollectAndWinPuntiSectionTypeEnum SectionType => CollectAndWinPuntiSectionTypeEnum.PuntoPresenza;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public string Sommario { get; set; } = sommario;
    public string Brand { get; set; } = brand;
    public LoyaltyPuntiViewModel ViewModel { get; set; } = viewModel;
    public void DisposeEx()
    {
        // The only disposal work is clearing the view-model reference, so ViewModel reads null
        // afterwards.
        ViewModel = null;
    }
}
