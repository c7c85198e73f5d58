// Stands in for FFImageLoading.Transformations' CircleTransformation and RoundedTransformation: they
// only carry their settings (the device draws no image pixels).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
    }

    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
    }
}
