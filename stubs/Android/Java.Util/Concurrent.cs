// Stand-in for java.util.concurrent.Future as bound in Mono.Android.
namespace Java.Util.Concurrent
{
    public interface IFuture : Android.Runtime.IJavaObject { }
}

namespace Java.Net
{
    // The namespace is imported by the head; nothing in it is called.
    internal static class NamespaceAnchor { }
}
