/*
 * Platform-neutral label contract with text and text colour.
 */
using EvtaNix.Utils;

namespace EvtaNix.Libs.Models.UI
{
    public interface ILabel : IControl
    {
        string Text { get; set; }
        RGBColor TextColor { get; set; }    
    }
}
