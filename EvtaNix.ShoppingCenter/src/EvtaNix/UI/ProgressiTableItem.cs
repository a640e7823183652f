/*
 * Rows for a progress table, with one class per kind of figure: cashback amounts, prizes still to
 * collect or already collected, draws, plays, levels, prizes and points. Each subclass exposes a
 * public TipoItem constant that names its kind. The two rows holding a TPremioVinto clear it in
 * DisposeEx, and the others keep the empty base version.
 */
using EvtaNix.ShoppingCenter;
using Newtonsoft.Json;
using EvtaNix.ShoppingCenter.Enums;
using static EvtaNix.ShoppingCenter.Extensions;
using Newtonsoft.Json.Converters;

namespace EvtaNix.UI
{
    public class ProgressiCashbackItem : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.Cashback;

        public double Cashback { get; set; }
        public double Ritirati { get; set; }
        public double DaRitirare { get; set; }
        public double Totale { get; set; }
    }

    public class ProgressiDaRitirare : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.DaRitirare;

        public TPremioVinto Premio { get; set; }

        /// <summary>
        /// Only the reference is dropped; ProgressiRitiratiItem does the same for its prize.
        /// </summary>
        public override void DisposeEx()
        {
            Premio = null;
        }

    }

    public class ProgressiEstrazioniItem : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.Estrazioni;

        public int Partecipazioni { get; set; }
    }

    public class ProgressiGiocateItem : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.Giocate;

        public int Giocate { get; set; }
        public int Fatte { get; set; }

    }

    public abstract class ProgressiItemBase : ITableItem
    {
        /// <summary>
        /// With no access modifier this getter-only property is private to the base class, so
        /// subclasses do not override it; each one declares its own public TipoItem instead.
        /// </summary>
        TipoProgressiTableItem TipoItem { get; }

        /// <summary>
        /// Fixed at false, so none of these rows is a table footer.
        /// </summary>
        public bool IsFooter => false;

        public virtual void DisposeEx()
        {
        }
        /// <summary>
        /// Protected, so only subclasses can create a row.
        /// </summary>
        protected ProgressiItemBase()
        {
        }
    }

    public class ProgressiLivelliItem : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.Livelli;

        public int[] PuntiLivelli { get; set; }
        public string[] NomeLivelli { get; set; }
        public int PuntiUtente { get; set; }
    }

    public class ProgressiPremiItem : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.Premi;

        public int Premi { get; set; }
        public int DaRitirare { get; set; }
    }

    public class ProgressiPuntiItem : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.Punti;

        public int Punti { get; set; }
        public int Utilizzati { get; set; }
    }

    public class ProgressiRitiratiItem : ProgressiItemBase
    {
        public TipoProgressiTableItem TipoItem => TipoProgressiTableItem.Ritirati;

        public TPremioVinto Premio { get; set; }

        public override void DisposeEx()
        {
            Premio = null;
        }

    }
}  
