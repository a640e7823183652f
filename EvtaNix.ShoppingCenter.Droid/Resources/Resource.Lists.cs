/*
 * Adds the ids, layouts and strings of the list screens to the partial Resource class, next to the
 * ids in Resource.designer.cs. The nested Id, Layout and String classes are partial, so each
 * member name must differ from the names declared in the other part, or compilation fails. Equal
 * values are not caught by the compiler, though. The values are compile-time constants, so they
 * are copied into the code that uses them, and a changed value needs that code rebuilt.
 */
namespace EvtaNix.ShoppingCenter.Droid
{
    /// <summary>
    /// Resources of the tabbed list screens (ids 0x7f0a1001.., layouts 0x7f0b1001.., strings 0x7f0c1001..).
    /// </summary>
    public partial class Resource
    {
        public partial class Id
        {
            /// <summary>
            /// Within Id, the values rise by one from btnTab0 to livelliContainer.
            /// </summary>
            public const int btnTab0 = 0x7f0a1001;
            public const int btnTab1 = 0x7f0a1002;
            public const int btnTab2 = 0x7f0a1003;
            public const int txtSearch = 0x7f0a1004;
            public const int btnRefresh = 0x7f0a1005;
            public const int viewPager = 0x7f0a1006;
            public const int imgFotoPremio = 0x7f0a1007;
            public const int txtNomePremio = 0x7f0a1008;
            public const int txtBadge = 0x7f0a1009;
            public const int txtNumeriInPalio = 0x7f0a100a;
            public const int txtPunti = 0x7f0a100b;
            public const int txtDatePremio = 0x7f0a100c;
            public const int txtDescrizione = 0x7f0a100d;
            public const int txtSezione = 0x7f0a100e;
            public const int txtIstruzioni = 0x7f0a100f;
            public const int txtCodiceRitiro = 0x7f0a1010;
            public const int txtTermineRitiro = 0x7f0a1011;
            public const int txtDataAssegnato = 0x7f0a1012;
            public const int txtDataRitiro = 0x7f0a1013;
            public const int imgQRRitiro = 0x7f0a1014;
            public const int txtRigaTitolo = 0x7f0a1015;
            public const int txtRigaValore = 0x7f0a1016;
            public const int txtRigaDettaglio = 0x7f0a1017;
            public const int accumuloView = 0x7f0a1018;
            public const int livelliContainer = 0x7f0a1019;
        }

        public partial class Layout
        {
            /// <summary>
            /// Within Layout, the values rise by one.
            /// </summary>
            public const int activity_liste_pager = 0x7f0b1001;
            public const int item_premio = 0x7f0b1002;
            public const int item_premio_vinto = 0x7f0b1003;
            public const int item_progressi = 0x7f0b1004;
            public const int item_progressi_livelli = 0x7f0b1005;
        }

        public partial class String
        {
            /// <summary>
            /// Within String, the values rise by one except for a gap between txt_liste_cerca and
            /// txt_tab_attivi.
            /// </summary>
            public const int txt_liste_indietro = 0x7f0c1001;
            public const int txt_liste_aggiorna = 0x7f0c1002;
            public const int txt_liste_cerca = 0x7f0c1003;
            public const int txt_tab_attivi = 0x7f0c1008;
            public const int txt_tab_prossimi = 0x7f0c1009;
            public const int txt_tab_scaduti = 0x7f0c100a;
            public const int txt_tab_risultati = 0x7f0c100b;
            public const int txt_tab_da_ritirare = 0x7f0c100c;
            public const int txt_tab_ritirati = 0x7f0c100d;
            public const int txt_tab_statistiche = 0x7f0c100e;
            public const int txt_tab_da_consegnare = 0x7f0c100f;
            public const int txt_tab_consegnati = 0x7f0c1010;
        }
    }
}
