/*
 * Platform-neutral text-entry contract with text and hint colours, cursor selection and change
 * handler.
 */
using EvtaNix.Utils;
using System;

namespace EvtaNix.Libs.Models.UI
{
    public interface IEdit : IControl
    {
        string Text { get; set; }
        RGBColor TextColor { get; set; }
        string Hint { get; set; }
        RGBColor HintColor { get; set; }

        void SetSelection(int index);
        EventHandler<System.EventArgs> OnChanged { get; set; }
    }
}
