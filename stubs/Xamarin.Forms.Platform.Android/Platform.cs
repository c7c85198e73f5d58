// Stand-in for Xamarin.Forms.Platform.Android.Platform, device side: what the platform does for the
// elements on screen. Each element shown is made platform-enabled once and gets the renderer that
// an [assembly: ExportRenderer] names for its type; the page on screen gets Appearing and the one
// it replaces Disappearing; scroll requests complete; a date picker's focus opens a date dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using StandIn.Device;

namespace Xamarin.Forms.Platform.Android
{
    public static class Platform
    {
        /// <summary>The phone screen pages are laid out in.</summary>
        public static readonly Rectangle ScreenBounds = new Rectangle(0, 0, 360, 640);

        static readonly ConditionalWeakTable<VisualElement, object> attached = new ConditionalWeakTable<VisualElement, object>();
        static Dictionary<Type, Type> renderers;
        static Page shownRoot, shownPage;

        /// <summary>Device side: the element is on screen; it is set up the first time only.</summary>
        public static void Attach(VisualElement element)
        {
            if (attached.TryGetValue(element, out _)) return;
            attached.Add(element, null);
            element.IsPlatformEnabled = true;
            if (element is IScrollViewController scrollView)
                scrollView.ScrollToRequested += (s, e) => DeviceBus.Post(scrollView.SendScrollFinished);
            if (element is DatePicker datePicker)
                datePicker.FocusChangeRequested += (s, e) => { e.Result = e.Focus; if (e.Focus) AskDate(datePicker); };
            var type = element.GetType();
            while (type != null && !Renderers.ContainsKey(type)) type = type.BaseType;
            if (type == null) return;
            try
            {
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(Renderers[type], Forms.Context);
                attached.AddOrUpdate(element, renderer);
                renderer.SetElement(element);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"renderer {Renderers[type].Name}: {(e.InnerException ?? e).Message}");
            }
        }

        /// <summary>The renderer made for an element on screen; null when it has none (yet).</summary>
        public static IVisualElementRenderer GetRenderer(VisualElement element) =>
            attached.TryGetValue(element, out var renderer) ? renderer as IVisualElementRenderer : null;

        /// <summary>A date picker given focus, shown or hidden, opens the date dialog: a "date" request answered
        /// yyyy-MM-dd at the device; the date answered becomes its Date, no answer leaves it.</summary>
        static void AskDate(DatePicker picker) =>
            DeviceBus.Ask("date", "날짜 선택 (yyyy-MM-dd)", picker.Date.ToString("yyyy-MM-dd"))
                .ContinueWith(t => DeviceBus.Post(() => { if (DateTime.TryParse(t.Result, out var date)) picker.Date = date; }));

        /// <summary>Device side: brings the platform up to date with the application's main page
        /// (Appearing, Disappearing, layout at phone size, renderers for its elements).</summary>
        public static void Sync()
        {
            var root = Application.Current?.MainPage;
            var page = Shown(root);
            if (root != shownRoot)
            {
                shownRoot?.SendDisappearing();
                shownRoot = root;
                shownPage = page;
                root?.SendAppearing();
            }
            else if (page != shownPage)
            {
                shownPage?.SendDisappearing();
                shownPage = page;
                page?.SendAppearing();
            }
            if (root == null) return;
            Attach(root);
            foreach (var element in root.Descendants().OfType<VisualElement>().ToList()) Attach(element);
            root.Layout(ScreenBounds);
        }

        /// <summary>The page that fills the screen: the current page of navigation and tabs.</summary>
        public static Page Shown(Page page)
        {
            while (true)
            {
                if (page is IPageContainer<Page> container && container.CurrentPage != null) page = container.CurrentPage;
                else if (page is FlyoutPage flyout && flyout.Detail != null) page = flyout.Detail;
                else return page;
            }
        }

        static Dictionary<Type, Type> Renderers
        {
            get
            {
                if (renderers != null) return renderers;
                renderers = new Dictionary<Type, Type>();
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.IsDynamic) continue;
                    try
                    {
                        foreach (ExportRendererAttribute export in assembly.GetCustomAttributes(typeof(ExportRendererAttribute), false))
                            renderers[export.ElementType] = export.RendererType;
                    }
                    catch (Exception) { }
                }
                return renderers;
            }
        }
    }
}
