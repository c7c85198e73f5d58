// Stand-in for Android.OS.IParcelable: values an Intent can carry.
namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject { }
}
