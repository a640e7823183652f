/*
 * Contract for a hot-spot shape with area, frame, removable pixels, a text label and disposal.
 */
namespace EvtaNix.BL.Contracts
{
    public interface IHotSpot
    {
        EvtaNix.Utils.TRect rect { get; set; }
        EvtaNix.Utils.TRect Frame { get; set; }
        HotSpotPoint[] PixelsToRemove { get; set; }
        void DisposeEx();

        void SetText(string text, EvtaNix.Utils.TPoint labelCenter);
    }
}
