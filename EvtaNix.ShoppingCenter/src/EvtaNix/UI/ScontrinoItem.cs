/*
 * Receipt row with a request date, a settable kind and an untyped Info payload that DisposeEx
 * clears; it is never a footer.
 */
using EvtaNix.ShoppingCenter;
using Newtonsoft.Json;


namespace EvtaNix.UI
{
    public class ScontrinoItem : ITableItem
    {
        public string DataRichiesta { get; set; }
        public TipoScontrinoItem TipoItem { get; set; }
        public object Info { get; set; }
        public bool IsFooter => false;

        public void DisposeEx()
        {
            Info = null;
        }
    }
}  
