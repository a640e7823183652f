/*
 * Platform-neutral button contract adding text, click handler and enabled state.
 */
using EvtaNix.Utils;
using System;

namespace EvtaNix.Libs.Models.UI
{
    public interface IButton : IControl
    {
        string Text { get; set; }
        EventHandler<System.EventArgs> OnClicked { get; set; }
        bool Enabled { get; set; }
    }

}
