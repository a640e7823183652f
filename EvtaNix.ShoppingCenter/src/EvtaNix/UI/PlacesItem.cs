/*
 * Table row for a place, holding a name, an id and optional coordinates; it is never a footer and
 * has nothing to release on dispose.
 */
using EvtaNix.ShoppingCenter;
using Newtonsoft.Json;
using static EvtaNix.ShoppingCenter.Extensions;


namespace EvtaNix.UI
{
    public class PlacesItem : ITableItem
    {
        public string Nome { get; set; }
        public string Id { get; set; }
        public double? Latitudine { get; set; }
        public double? Longitudine { get; set; }
        public bool IsFooter => false;
       
        public void DisposeEx()
        {
        }

    }
}
