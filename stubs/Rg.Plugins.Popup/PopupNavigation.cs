// Stands in for Rg.Plugins.Popup's PopupNavigation: the app's one popup stack, whatever page pushed.
// A pushed page appears on the main loop after the push returns; a removed page disappears at once.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> stack = new List<PopupPage>();

        /// <summary>The open popups, the top one last.</summary>
        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (stack) return stack.ToArray(); }
        }

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (stack) stack.Add(page);
            var appeared = new TaskCompletionSource<bool>();
            // Posted, so nothing of the page runs before the caller's next line.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (PopupStack.Contains(page))
                {
                    if (page.Parent == null) page.Parent = Application.Current;
                    page.SendAppearing();
                }
                appeared.SetResult(true);
            });
            return appeared.Task;
        }

        /// <summary>Removes the top popup; nothing when none is open.</summary>
        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (stack) top = stack.LastOrDefault();
            return top == null ? Task.CompletedTask : RemovePageAsync(top);
        }

        /// <summary>Removes that popup if it is still open.</summary>
        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (stack)
                if (!stack.Remove(page)) return Task.CompletedTask;
            if (Device.IsInvokeRequired) Device.BeginInvokeOnMainThread(page.SendDisappearing);
            else page.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}
