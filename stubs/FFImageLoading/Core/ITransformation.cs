// Stands in for FFImageLoading's ITransformation: what a CachedImage's Transformations list holds.
// The device draws no pixels of images, so nothing is asked of a transformation.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
