/*
 * Plain property holders describing a circular scale and the coloured value ranges placed on it;
 * nothing here draws anything or validates values.
 */
using System.Collections.ObjectModel;
using Android.Graphics;

namespace EvtaNix.Libs.Droid
{
    public class CircularScale
    {
        public CircularScale()
        {
            // Starts with an empty list so ranges can be added right away, though the public
            // setter can still replace it or set it to null.
            Ranges = new ObservableCollection<CircularRange>();
        }

        public ObservableCollection<CircularRange> Ranges { get; set; }

        public double StartValue { get; set; }

        public double EndValue { get; set; }

        public double StartAngle { get; set; }

        public double SweepAngle { get; set; }

        public double ShowLabels { get; set; }

        public Color RimColor { get; set; }

        public double ScaleStartOffset { get; set; }

        public double ScaleEndOffset { get; set; }

    }

    public class CircularRange
    {
        public double StartValue { get; set; }

        public double EndValue { get; set; }

        public double OuterOffset { get; set; }

        public double InnerOffset { get; set; }

        public Color Color { get; set; }

        public CircularRange()
        {
        }
    }
}
