namespace EvtaNix.BL.Contracts
{
    /// <summary>
    /// One pixel of a hotspot area.
    /// </summary>
    public struct HotSpotPoint
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
