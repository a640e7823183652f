/*
 * Rows for a prize table, where each subclass of PremioItemBase fixes its TipoItem tag so a
 * consumer can tell header, content, single and cashback rows apart. The three prize rows carry a
 * TAward and drop it in DisposeEx, while the header row holds only text.
 */
using EvtaNix.ShoppingCenter;
using Newtonsoft.Json;
using EvtaNix.ShoppingCenter.Enums;
using static EvtaNix.ShoppingCenter.Extensions;
using Newtonsoft.Json.Converters;

namespace EvtaNix.UI
{
    public class PremioHeaderItem : PremioItemBase
    {
        public override TipoPremioTableItem TipoItem => TipoPremioTableItem.Header; 
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Tip { get; set; }
    }


    public class PremioItem : PremioItemBase
    {
        public override TipoPremioTableItem TipoItem => TipoPremioTableItem.Content;

        public TAward Premio { get; set; }

        /// <summary>
        /// Only the reference is cleared; the award object itself is not disposed here.
        /// </summary>
        public override void DisposeEx()
        {
            Premio = null;
        }

    }


    public abstract class PremioItemBase: ITableItem
    {

        /// <summary>
        /// Each concrete row returns a constant here, so a row's tag cannot change after
        /// construction.
        /// </summary>
        public abstract TipoPremioTableItem TipoItem { get; }

        /// <summary>
        /// Left out of Newtonsoft.Json serialization and always false for these rows.
        /// </summary>
        [JsonIgnore]
        public bool IsFooter => false;

        public virtual void DisposeEx()
        {           
        }
        protected PremioItemBase()
        {           
        }
    }

    public class PremioSingoloCashbackItem : PremioItemBase
    {
        public override TipoPremioTableItem TipoItem => TipoPremioTableItem.SingleContentCashback;

        public TAward Premio { get; set; }

        public override void DisposeEx()
        {
            Premio = null;
        }

    }
    public class PremioSingoloItem: PremioItemBase
    {
        public override TipoPremioTableItem TipoItem => TipoPremioTableItem.SingleContent;

        public TAward Premio { get; set; }

        public override void DisposeEx()
        {
            Premio = null;
        }

    }
}
