// Stands in for Xamarin.Essentials' MainThread: the main thread is Xamarin.Forms' one (Device), which
// the device's main loop runs.
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        /// <summary>Runs the action now on the main thread, otherwise posts it there.</summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action();
            else Device.BeginInvokeOnMainThread(action);
        }
    }
}
