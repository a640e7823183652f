/*
 * Platform-neutral radio group exposing the selected index and change handler.
 */
using EvtaNix.Utils;
using System;

namespace EvtaNix.Libs.Models.UI
{   
    public interface IRadio : IControl
    {
        int Selected { get; set; }


        EventHandler<System.EventArgs> OnChanged { get; set; }
    }
}
