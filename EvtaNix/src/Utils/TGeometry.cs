/*
 * Float point and rectangle value types; a rectangle holds an origin plus width and height.
 */
namespace EvtaNix.Utils
{
    public struct TPoint
    {
        public float X { get; set; }
        public float Y { get; set; }
    }

    public struct TRect
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
