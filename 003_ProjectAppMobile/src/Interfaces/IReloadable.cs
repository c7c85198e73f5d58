namespace Xamarin.Forms
{
    /// <summary>
    /// A page that can load its data again.
    /// </summary>
    public interface IReloadable
    {
        void OnLoaded();
    }
}
