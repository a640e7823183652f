/*
 * Platform-neutral checkbox contract with text, text colour, checked state and change handler.
 */
using EvtaNix.Utils;
using System;

namespace EvtaNix.Libs.Models.UI
{
    public interface ICheck : IControl
    {
        string Text { get; set; }
        RGBColor TextColor { get; set; }
        bool Checked { get; set; }

        EventHandler<System.EventArgs> OnChanged { get; set; }
    }
}
