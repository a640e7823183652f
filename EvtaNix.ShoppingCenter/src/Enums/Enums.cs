using System;

namespace EvtaNix.ShoppingCenter.Enums
{
    /// <summary>
    /// Kind of an award section; the service's "tipologia" carries the member name.
    /// </summary>
    public enum CollectAndWinHomeSectionTypeEnum
    {
        CatalogoPremiAPunti,
        ClickDay,
        UsaIPuntiEVinci,
        GiocaEVinci,
        Estrazione,
        CashBack
    }

    public enum CollectAndWinPuntiSectionTypeEnum
    {
        Scontrino,
        PuntoPresenza,
        CodiceAmico
    }

    public enum TipoPremioTableItem
    {
        Header,
        Content,
        SingleContent,
        SingleContentCashback
    }

    public enum TipoProgressiTableItem
    {
        Punti,
        Premi,
        Giocate,
        Estrazioni,
        Cashback,
        Livelli,
        DaRitirare,
        Ritirati
    }

    public enum TipoVisualizzazionePremioVintoEnum
    {
        DaRitirare,
        Ritirato
    }

    public enum Partecipazione
    {
        InAttesa,
        inCorso,
        Terminata
    }

    /// <summary>
    /// Tabs of the award catalogue: started and not ended, not started, ended.
    /// </summary>
    public enum AwardCatalogMode
    {
        Attivi,
        Prossimi,
        Scaduti
    }

    [Flags]
    public enum UserParamFlag
    {
        None = 0,
        Visibile = 1,
        Obbligatorio = 2
    }
}
