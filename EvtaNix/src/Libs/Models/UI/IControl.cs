/*
 * Base contract for platform-neutral controls, covering visibility, background colour, name and
 * disposal.
 */
using EvtaNix.Utils;

namespace EvtaNix.Libs.Models.UI
{
    public enum ControlVisibility
    {
        Visible,
        Invisible,
        /// <summary>
        /// Listed separately from Invisible; the meaning depends on each platform's implementation.
        /// </summary>
        Gone
    }


    public interface IControl
    {
        ControlVisibility Visibility { get; set; }
        RGBColor BackgroundColor { get; set; }
        string Name { get; set; }
        
        void Dispose();
    }
}
