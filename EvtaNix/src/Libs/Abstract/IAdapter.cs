/*
 * Contract for a list adapter exposing its table items and a reload.
 */
using System.Collections.Generic;
using EvtaNix.UI;

namespace EvtaNix.Libs.Abstract
{
    public interface IAdapter
    {
        List<ITableItem> ItemList { get; }
        void ReloadData();   
    }
}
