/*
 * Carries one CodiceAmico row of the punti sections, implementing ICawPuntiSection rather than
 * ICawHomeSection: sommario and info seed settable properties, and IsFooter is always false.
 */
using EvtaNix.ShoppingCenter.Enums;
using EvtaNix.ShoppingCenter.Abstract;
using EvtaNix.UI;
namespace EvtaNix.ShoppingCenter;
public class TCawCodiceAmicoPuntiSection(string sommario,
    string info) : ICawPuntiSection, ITableItem
{
    public CollectAndWinPuntiSectionTypeEnum SectionType => CollectAndWinPuntiSectionTypeEnum.CodiceAmico;
    public bool IsFooter => false;
    public string Info { get; set; } = info;
    public string Sommario { get; set; } = sommario;
    public void DisposeEx() { }
}
