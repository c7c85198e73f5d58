// Stand-in for the Android device: starts the head's launcher activity on a main loop, as Android
// does, prints the screen as text (the page shown and the popups over it, with what can be tapped,
// typed into or picked numbered) and works it as a person would: tap, type, pick (a carousel's pick
// is a swipe), back, and the answers to what the app asks of the device (an alert, a photo, a
// sign-in account, a date). The console program and the tests drive it alike.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace StandIn.Device
{
    /// <summary>
    /// Runs the app's launcher activity on its own main-loop thread and drives it as an Android
    /// device would, with commands from other threads. Each command is marshalled onto that loop by
    /// OnMain, which waits up to ten seconds. Each screen print first brings renderers and sizes up
    /// to date through Sync, then walks the page, its popups and the pending device requests into
    /// numbered targets. Tap, Type and Pick act on those targets, taken by number from the last
    /// print or by text from a fresh one. Output and error events from the device bus are collected
    /// in order until Dispose unhooks them.
    /// </summary>
    public sealed class DeviceSession : IDisposable
    {
        static readonly TimeSpan busy = TimeSpan.FromSeconds(10);

        readonly CancellationTokenSource stop = new CancellationTokenSource();
        readonly List<string> outputs = new List<string>();
        readonly ConditionalWeakTable<Cell, object> appeared = new ConditionalWeakTable<Cell, object>();
        Thread mainThread;
        Timer syncTimer;
        int syncPosted;
        List<Target> targets = new List<Target>();

        /// <summary>The activity Android started (the head's MainLauncher).</summary>
        public Activity Activity { get; private set; }

        /// <summary>True once the activity has finished (the app ended).</summary>
        public bool Finished { get; private set; }

        /// <summary>What the device showed beside the pages, in order: "toast: …", "notification: …",
        /// "browser: …", "share: …", "video: …", and "error: …" for an exception on the main loop.</summary>
        public IReadOnlyList<string> Outputs
        {
            get { lock (outputs) return outputs.ToArray(); }
        }

        public event Action<string> OutputAdded;

        DeviceSession() { }

        /// <summary>Starts the main loop and the head's launcher activity on it.</summary>
        public static DeviceSession Start(string headAssembly = "Project.App.Mobile.Droid")
        {
            var session = new DeviceSession();
            DeviceBus.Output += session.OnOutput;
            DeviceBus.Error += session.OnError;
            Activity.Finished += session.OnFinished;
            session.mainThread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new MainLoopContext());
                DeviceBus.RunMainLoop(session.stop.Token);
            }) { IsBackground = true, Name = "main" };
            session.mainThread.Start();

            try
            {
                var head = Assembly.Load(headAssembly);
                LoadStrings(head);
                var launcher = head.GetTypes().First(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                session.Activity = session.OnMain(() =>
                {
                    var activity = (Activity)Activator.CreateInstance(launcher);
                    Activity.Launch(activity);
                    return activity;
                });
            }
            catch
            {
                session.Dispose();
                throw;
            }
            // Stands in for Android's own layout passes: every 100 ms at most one Sync is queued
            // on the main loop, guarded by syncPosted, so a busy loop does not pile up syncs.
            session.syncTimer = new Timer(_ => session.PostSync(), null, 100, 100);
            return session;
        }

        /// <summary>The screen as text; numbers in brackets are what Tap, Type and Pick take.</summary>
        public string Screen() => OnMain(() => Render(true));

        public async Task<string> WaitForScreenAsync(Func<string, bool> predicate, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                var screen = Screen();
                if (predicate(screen)) return screen;
                if (DateTime.UtcNow > end) throw new TimeoutException("The screen did not come within " + timeout + ":\n" + screen);
                await Task.Delay(100);
            }
        }

        public async Task<string> WaitForOutputAsync(Func<string, bool> predicate, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                var output = Outputs.FirstOrDefault(predicate);
                if (output != null) return output;
                if (DateTime.UtcNow > end) throw new TimeoutException("No such output within " + timeout + ":\n" + string.Join("\n", Outputs));
                await Task.Delay(100);
            }
        }

        /// <summary>Taps what has that number on the last screen, or the first thing whose text is (or contains) that text.</summary>
        public void Tap(string textOrNumber) => Act(textOrNumber, t => t.Tap != null, t => t.Tap());

        /// <summary>Types into an entry or editor (the text replaces what it held).</summary>
        public void Type(string textOrNumber, string text) => Act(textOrNumber, t => t.Type != null, t => t.Type(text));

        /// <summary>Picks the option at that index (from 0) of a picker.</summary>
        public void Pick(string textOrNumber, int index) => Act(textOrNumber, t => t.Pick != null, t => t.Pick(index));

        /// <summary>The back button.</summary>
        public void Back() => OnMain(() => { Activity.OnBackPressed(); return true; });

        /// <summary>Answers the oldest alert, action sheet or other question: by an option's text or its index.</summary>
        public void Answer(string textOrIndex) =>
            Reply(r => !r.Kind.StartsWith("photo") && !r.Kind.StartsWith("account"), textOrIndex);

        /// <summary>Answers a camera or gallery request with a picture file; null cancels it.</summary>
        public void Photo(string path) => Reply(r => r.Kind.StartsWith("photo"), path == null ? null : Path.GetFullPath(path));

        /// <summary>Answers a sign-in request with the account entered at the device; null cancels it.</summary>
        public void Account(string account) => Reply(r => r.Kind.StartsWith("account"), account);

        /// <summary>Delivers a push message (data keys title, content, image; blank ones left out) to the app's
        /// messaging service. The task ends when the service has handled it; false when the app has none.</summary>
        public Task<bool> Push(string title, string content, string imageUrl)
        {
            var data = new Dictionary<string, string> { ["title"] = title, ["content"] = content, ["image"] = imageUrl };
            foreach (var key in data.Keys.ToList()) if (string.IsNullOrEmpty(data[key])) data.Remove(key);
            return Firebase.Messaging.FirebaseMessagingService.Deliver(data);
        }

        /// <summary>The device's push token changes (to the one given, else a fresh one) and the app's messaging
        /// service is told (OnNewToken). The task ends when the service has handled it; false when the app has none.</summary>
        public Task<bool> NewPushToken(string token = null) => Firebase.Messaging.FirebaseMessagingService.DeliverNewToken(token);

        /// <summary>Closes the app (its activity finishes, its popups go) and stops the main loop.</summary>
        public void Dispose()
        {
            syncTimer?.Dispose();
            try
            {
                if (Activity != null && !Finished) OnMain(() => { Activity.Finish(); return true; });
            }
            catch (TimeoutException) { }
            DeviceBus.Output -= OnOutput;
            DeviceBus.Error -= OnError;
            Activity.Finished -= OnFinished;
            while (DeviceBus.Answer(null, null)) { }
            stop.Cancel();
            mainThread?.Join(TimeSpan.FromSeconds(2));
        }

        #region ■ The main loop ■

        T OnMain<T>(Func<T> func)
        {
            if (DeviceBus.IsMainThread) return func();
            var task = DeviceBus.Invoke(func);
            if (!task.ContinueWith(_ => { }).Wait(busy)) throw new TimeoutException("The main loop is busy.");
            return task.GetAwaiter().GetResult();
        }

        void PostSync()
        {
            if (Interlocked.Exchange(ref syncPosted, 1) == 1) return;
            DeviceBus.Post(() => { syncPosted = 0; Sync(); });
        }

        /// <summary>What Android keeps up to date on its own: the pages on screen, their renderers and sizes.</summary>
        void Sync()
        {
            Platform.Sync();
            foreach (var popup in PopupNavigation.Instance.PopupStack)
            {
                AttachTree(popup);
                popup.Layout(Platform.ScreenBounds);
            }
        }

        static void AttachTree(Element element)
        {
            foreach (var e in new[] { element }.Concat(element.Descendants()).OfType<VisualElement>().ToList())
                Platform.Attach(e);
        }

        void OnOutput(string kind, string text) => Add(kind + ": " + text);

        void OnError(Exception e)
        {
            Console.Error.WriteLine(e);
            Add("error: " + e.GetType().Name + ": " + e.Message);
        }

        void OnFinished(Activity activity)
        {
            if (activity != Activity) return;
            Finished = true;
            // The app's popups close with it (the popup stack outlives one session in a test run).
            foreach (var popup in PopupNavigation.Instance.PopupStack) PopupNavigation.Instance.RemovePageAsync(popup);
            Add("finished: the app has ended");
        }

        void Add(string line)
        {
            lock (outputs) outputs.Add(line);
            OutputAdded?.Invoke(line);
        }

        /// <summary>Android's resource table for strings: ids of Resource.String with the texts of Resources/values/strings.xml.</summary>
        static void LoadStrings(Assembly head)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", "values", "strings.xml");
            var ids = head.GetTypes().FirstOrDefault(t => t.Name == "String" && t.DeclaringType?.Name == "Resource");
            if (ids == null || !File.Exists(file)) return;
            foreach (var s in XDocument.Load(file).Root.Elements("string"))
            {
                var field = ids.GetField((string)s.Attribute("name"));
                if (field != null) Android.Content.Res.Resources.Values[(int)field.GetRawConstantValue()] = s.Value;
            }
        }

        sealed class MainLoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => DeviceBus.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (DeviceBus.IsMainThread) d(state);
                else DeviceBus.Invoke(() => { d(state); return true; }).GetAwaiter().GetResult();
            }

            public override SynchronizationContext CreateCopy() => this;
        }

        #endregion

        #region ■ Commands ■

        sealed class Target
        {
            public int Number;
            public string Text;
            public VisualElement Element;
            public Action Tap;
            public Action<string> Type;
            public Action<int> Pick;
        }

        void Act(string textOrNumber, Func<Target, bool> can, Action<Target> act)
        {
            OnMain(() =>
            {
                List<Target> list = targets;
                Target target;
                if (int.TryParse(textOrNumber, out var number))
                    target = list.FirstOrDefault(t => t.Number == number && can(t));
                else
                {
                    Render(true);
                    list = targets.Where(can).ToList();
                    target = list.FirstOrDefault(t => t.Text == textOrNumber) ?? list.FirstOrDefault(t => (t.Text ?? "").Contains(textOrNumber));
                }
                if (target == null) throw new InvalidOperationException("Nothing on the screen for \"" + textOrNumber + "\".");
                // Android ignores a tap on a disabled view; here acting on one throws instead.
                if (target.Element != null && !target.Element.IsEnabled) throw new InvalidOperationException("[" + target.Number + "] is disabled.");
                act(target);
                return true;
            });
        }

        void Reply(Func<DeviceRequest, bool> which, string value)
        {
            var request = DeviceBus.Pending.FirstOrDefault(which) ?? throw new InvalidOperationException("Nothing waits for that answer.");
            if (value != null && int.TryParse(value, out var index) && index >= 0 && index < request.Options.Length)
                value = request.Options[index];
            DeviceBus.Answer(request.Kind, value);
        }

        #endregion

        #region ■ The screen as text ■

        sealed class Writer
        {
            public readonly StringBuilder Text = new StringBuilder();
            public readonly List<Target> Targets = new List<Target>();
            public readonly List<string> Words = new List<string>();

            public void Line(int indent, string line)
            {
                foreach (var part in line.Replace("\r\n", "\n").Split('\n'))
                    Text.Append(' ', indent * 2).AppendLine(part);
            }

            public Target Add(VisualElement element, string label)
            {
                var target = new Target { Number = Targets.Count + 1, Element = element, Text = label };
                Targets.Add(target);
                return target;
            }
        }

        string Render(bool keepTargets)
        {
            Sync();
            var w = new Writer();
            var page = Platform.Shown(Xamarin.Forms.Application.Current?.MainPage);
            if (Finished) w.Line(0, "(the app has ended)");
            else if (page == null) w.Line(0, "(no page)");
            else
            {
                w.Line(0, "== " + Name(page) + " ==");
                Walk(w, page, 1);
            }
            foreach (var popup in Finished ? new Rg.Plugins.Popup.Pages.PopupPage[0] : PopupNavigation.Instance.PopupStack)
            {
                w.Line(0, "== popup " + Name(popup) + " ==");
                var outside = w.Add(null, "(outside the popup)");
                outside.Tap = popup.SendBackgroundClick;
                w.Line(1, "[" + outside.Number + "] (outside the popup)");
                Walk(w, popup, 1);
            }
            var pending = DeviceBus.Pending;
            if (pending.Length > 0) w.Line(0, "-- waiting --");
            foreach (var request in pending)
            {
                var how = request.Kind.StartsWith("photo") ? "photo PATH" : request.Kind.StartsWith("account") ? "account …" : "answer TEXT|INDEX";
                w.Line(1, request.Kind + ": " + request.Prompt + "   (" + how + ")");
                for (int i = 0; i < request.Options.Length; i++) w.Line(2, i + ") " + request.Options[i]);
            }
            if (keepTargets) targets = w.Targets;
            return w.Text.ToString();
        }

        static string Name(Page page) => string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.GetType().Name + ": " + page.Title;

        void Walk(Writer w, Element element, int indent)
        {
            var visual = element as VisualElement;
            if (visual != null)
            {
                Platform.Attach(visual);
                if (!visual.IsVisible) return;
            }
            var view = element as View;
            var tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            Action tapped = tap == null ? null : () => tap.SendTapped(view);
            string disabled = visual != null && !visual.IsEnabled ? " (disabled)" : "";
            switch (element)
            {
                case Label label:
                    Leaf(w, indent, label, LabelText(label), tapped);
                    foreach (var span in label.FormattedText?.Spans ?? Enumerable.Empty<Span>())
                    {
                        var spanTap = span.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                        if (spanTap != null) Leaf(w, indent + 1, label, "span \"" + span.Text + "\"", () => spanTap.SendTapped(label), span.Text);
                    }
                    return;
                case Button button:
                    Leaf(w, indent, button, "button \"" + button.Text + "\"" + disabled, button.SendClicked, button.Text);
                    return;
                case ImageButton imageButton:
                    Leaf(w, indent, imageButton, "image-button " + ImageName(imageButton.Source) + disabled, imageButton.SendClicked);
                    return;
                case Entry entry:
                    Input(w, indent, entry, "entry", entry.Text, entry.Placeholder, (entry.IsPassword ? " (password)" : "") + disabled);
                    return;
                case Editor editor:
                    Input(w, indent, editor, "editor", editor.Text, editor.Placeholder, disabled);
                    return;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";
                    var p = w.Add(picker, picker.Title + " " + selected);
                    // Picking sets SelectedIndex directly, without the selection dialog Android
                    // opens for a picker.
                    p.Pick = index => picker.SelectedIndex = index;
                    w.Line(indent, "[" + p.Number + "] picker \"" + selected + "\"" + (string.IsNullOrEmpty(picker.Title) ? "" : " (title: " + picker.Title + ")") + disabled
                        + "  options: " + string.Join(" · ", picker.Items.Select((item, i) => i + ") " + item)));
                    return;
                case Switch toggle:
                    Leaf(w, indent, toggle, "switch " + (toggle.IsToggled ? "on" : "off") + disabled, () => toggle.IsToggled = !toggle.IsToggled);
                    return;
                case CheckBox check:
                    Leaf(w, indent, check, "checkbox " + (check.IsChecked ? "[x]" : "[ ]") + disabled, () => check.IsChecked = !check.IsChecked);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning) w.Line(indent, "(loading…)");
                    return;
                case ListView list:
                    WalkList(w, list, indent);
                    return;
                case PanCardView.CarouselView carousel when (carousel.ItemsSource?.Count ?? 0) > 1:
                    var slides = w.Add(carousel, "carousel");
                    slides.Pick = index => carousel.SelectedIndex = index;
                    w.Line(indent, "[" + slides.Number + "] carousel, slide " + (carousel.SelectedIndex + 1) + " of " + carousel.ItemsSource.Count + " (pick swipes)");
                    foreach (var child in ((IElementController)carousel).LogicalChildren) Walk(w, child, indent + 1);
                    return;
            }
            var source = element.GetType().GetProperties().FirstOrDefault(x => x.Name == "Source" && typeof(ImageSource).IsAssignableFrom(x.PropertyType))?.GetValue(element) as ImageSource;
            if (source != null || element is Image)
            {
                Leaf(w, indent, view, "image " + ImageName(source), tapped);
                return;
            }
            var children = ((IElementController)element).LogicalChildren;
            if (tapped != null)
            {
                var target = w.Add(view, "");
                target.Tap = tapped;
                w.Line(indent, "[" + target.Number + "] ▸" + disabled);
                int from = w.Words.Count;
                foreach (var child in children) Walk(w, child, indent + 1);
                target.Text = string.Join(" ", w.Words.Skip(from));
                return;
            }
            foreach (var child in children) Walk(w, child, indent);
        }

        static void Leaf(Writer w, int indent, VisualElement element, string line, Action tap, string text = null)
        {
            if (string.IsNullOrEmpty(line) && tap == null) return;
            w.Words.Add(text ?? line);
            if (tap == null)
            {
                w.Line(indent, line);
                return;
            }
            var target = w.Add(element, text ?? line);
            target.Tap = tap;
            w.Line(indent, "[" + target.Number + "] " + line);
        }

        static void Input(Writer w, int indent, InputView input, string kind, string text, string placeholder, string notes)
        {
            var target = w.Add(input, (placeholder + " " + text).Trim());
            // The new text is set in one step, so text-changed handlers see a single change, not
            // one per key as typing on a keyboard gives.
            target.Type = value => input.Text = value;
            w.Words.Add(text ?? "");
            w.Line(indent, "[" + target.Number + "] " + kind + " \"" + text + "\"" + (string.IsNullOrEmpty(placeholder) ? "" : " (placeholder: " + placeholder + ")") + notes);
        }

        void WalkList(Writer w, ListView list, int indent)
        {
            if (list.HeaderElement != null) Walk(w, list.HeaderElement, indent);
            var width = list.Width > 0 ? list.Width : Platform.ScreenBounds.Width;
            var items = list.TemplatedItems;
            for (int i = 0; i < items.Count; i++)
            {
                var cell = items[i];
                int index = i;
                var row = w.Add(null, "");
                row.Tap = () => list.NotifyRowTapped(index, cell);
                w.Line(indent, "[" + row.Number + "] ▸ row " + (i + 1));
                int from = w.Words.Count;
                // Every row in the list is treated as on screen, with no scrolling or recycling,
                // unlike Android. Each cell therefore gets Appearing once, the first time it is
                // printed.
                if (!appeared.TryGetValue(cell, out _))
                {
                    appeared.Add(cell, null);
                    cell.SendAppearing();
                }
                if (cell is ViewCell viewCell && viewCell.View != null)
                {
                    AttachTree(viewCell.View);
                    var height = list.HasUnevenRows || list.RowHeight <= 0 ? viewCell.View.Measure(width, double.PositiveInfinity).Request.Height : list.RowHeight;
                    viewCell.View.Layout(new Rectangle(0, 0, width, height));
                    Walk(w, viewCell.View, indent + 1);
                }
                else if (cell is TextCell textCell)
                {
                    Leaf(w, indent + 1, null, textCell.Text, null);
                    Leaf(w, indent + 1, null, textCell.Detail, null);
                }
                row.Text = string.Join(" ", w.Words.Skip(from));
            }
            if (list.FooterElement != null) Walk(w, list.FooterElement, indent);
        }

        static string LabelText(Label label) =>
            label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri when uri.Uri.Scheme == "resource":
                    var name = uri.Uri.OriginalString;
                    var dot = name.LastIndexOf('.');
                    return dot > 0 ? name.Substring(name.LastIndexOf('.', dot - 1) + 1) : name;
                case UriImageSource uri: return uri.Uri.OriginalString;
                case null: return "(none)";
                default: return "(picture)";
            }
        }

        #endregion
    }
}
