// Stands in for the phone: sets up the platform, starts the app, shows its pages and dialogs, and carries out the user's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Handset
{
    public sealed class Phone
    {
        static Phone current;
        public readonly UiThread Ui = new UiThread();
        readonly TextWriter output;
        readonly List<(string Line, Action<string> Answer)> dialogs = new List<(string, Action<string>)>();
        Page shownTop, shownLeaf;
        volatile bool commandRunning;

        public Application App { get; private set; }
        public bool Quit { get; private set; }

        Phone(TextWriter output) => this.output = output;

        /// <summary>Sets up the platform as a phone does, creates the app on the UI thread, shows its main page and prints it.
        /// The app keeps its files (preferences…) in dataDirectory, by default the same temp folder each run, as a phone keeps them.
        /// One phone runs at a time in a process (Forms' platform is static): tests that start it run one after another.</summary>
        public static Phone Start(Func<Application> createApp, TextWriter output, string dataDirectory = null)
        {
            current?.Stop();
            var phone = current = new Phone(output);
            AppContext.SetData("Phone.DataDirectory", dataDirectory ?? Path.Combine(Path.GetTempPath(), "phone"));
            phone.Ui.Fault = e => phone.Write($"! {e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
            phone.Command(() =>
            {
                Device.PlatformServices = new PlatformServices(phone.Ui, () => { phone.Write("(the app quits)"); phone.Quit = true; });
                Device.Info = new Screen360();
                Device.SetIdiom(TargetIdiom.Phone);
                Device.SetFlags(Array.Empty<string>());
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                AppServices.Register();
                phone.Listen();
                phone.App = createApp();
                phone.App.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(Application.MainPage)) phone.DropModals(); };
                phone.Ui.AfterEach = phone.PageCheck;
                phone.PageCheck();
                phone.App.SendStart();
            });
            return phone;
        }

        /// <summary>A new main page is shown afresh, as a platform shows it: the modal pages over the old one go.</summary>
        void DropModals()
        {
            var navigation = App.MainPage.Navigation;
            while (navigation.ModalStack.Count > 0)
                navigation.PopModalAsync(false);
        }

        /// <summary>Forms' platform is one a process: a phone started after this one takes over its dialogs.</summary>
        void Stop()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            Ui.AfterEach = null;
        }

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<WebView, object> scripted = new System.Runtime.CompilerServices.ConditionalWeakTable<WebView, object>();

        /// <summary>A shown web view runs no script: each one its page evaluates on it is printed, one a line.</summary>
        internal static void Scripts(WebView web)
        {
            if (scripted.TryAdd(web, null))
                ((IWebViewController)web).EvaluateJavaScriptRequested += script =>
                {
                    current?.Write("script: " + script);
                    return System.Threading.Tasks.Task.FromResult<string>(null);
                };
        }

        void Write(string line)
        {
            lock (output)
                output.WriteLine(line);
        }

        /// <summary>Alerts, action sheets and prompts the app asks Forms for: printed, and open until answered.</summary>
        void Listen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
                Open($"ALERT \"{a.Title}\": {a.Message}" + Buttons(a.Accept, a.Cancel), text => a.SetResult(Same(text, a.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
            {
                var buttons = a.Buttons.Append(a.Destruction).Append(a.Cancel).Where(b => b != null).ToList();
                Open($"SHEET \"{a.Title}\":" + Buttons(buttons.ToArray()), text => a.SetResult(buttons.FirstOrDefault(b => Same(text, b)) ?? text));
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, a) =>
                Open($"PROMPT \"{a.Title}\": {a.Message} [{a.Placeholder}] \"{a.InitialValue}\"" + Buttons(a.Accept, a.Cancel), text => a.SetResult(Same(text, a.Cancel) ? null : text)));
        }

        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        static string Buttons(params string[] buttons) => string.Concat(buttons.Where(b => b != null).Select(b => $" [{b}]"));

        void Open(string line, Action<string> answer) => Ui.Run(() =>
        {
            dialogs.Add((line, answer));
            Write(line);
        });

        /// <summary>After each piece of UI work: when another page has come on top, it appears (and is printed between commands).</summary>
        void PageCheck()
        {
            var top = Screen.TopPage(App);
            var leaf = Screen.Leaf(top);
            if (top == shownTop && leaf == shownLeaf)
                return;
            foreach (var gone in new[] { shownLeaf, shownTop }.Where(p => p != null && p != top && p != leaf))
                gone.SendDisappearing();
            (shownTop, shownLeaf) = (top, leaf);
            if (top == null)
                return;
            new Screen(App);
            top.SendAppearing();
            leaf.SendAppearing();
            // A flyout page's renderer gives its flyout and detail the screen.
            if (top is FlyoutPage flyout)
                ((IFlyoutPageController)flyout).FlyoutBounds = ((IFlyoutPageController)flyout).DetailBounds = new Rectangle(Point.Zero, Device.Info.ScaledScreenSize);
            try { top.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize)); }
            catch (Exception e) { Ui.Fault(e); }
            if (!commandRunning)
                Write(PageText());
        }

        /// <summary>The page as text, with the dialogs still open.</summary>
        public string PageText() => Ui.Invoke(() => new Screen(App).Text() + string.Concat(dialogs.Select(d => "open: " + d.Line + Environment.NewLine)));

        /// <summary>Runs a user's action on the UI thread, lets the app's work settle, then prints the page.</summary>
        string Command(Action action)
        {
            commandRunning = true;
            try
            {
                try { Ui.Invoke(action); }
                catch (Exception e) { Ui.Fault(e); }
                Ui.Settle();
                var screen = PageText();
                Write(screen);
                return screen;
            }
            finally { commandRunning = false; }
        }

        /// <summary>Runs the action on the thing a target names, or says that nothing is so named.</summary>
        string On(string target, Action<Shown> action) => Command(() =>
        {
            var shown = new Screen(App).Find(target);
            if (shown == null)
                Write($"? nothing here is named \"{target}\"");
            else
                action(shown);
        });

        public string Show() => Command(() => { });

        public string Type(string target, string text) => On(target, shown =>
        {
            switch (shown.Element)
            {
                case SearchBar bar: bar.Text = text; ((ISearchBarController)bar).OnSearchButtonPressed(); break;
                case InputView input: input.Text = text; break;
                case EntryCell cell: cell.Text = text; break;
                default: Write($"? \"{target}\" takes no text"); break;
            }
        });

        public string Tap(string target) => On(target, shown =>
        {
            switch (shown.Element)
            {
                case ToolbarItem item: ((IMenuItemController)item).Activate(); return;
                case FlyoutPage flyout: flyout.IsPresented = true; return;
                case Page tab when tab.Parent is TabbedPage tabs: tabs.CurrentPage = tab; return;
                case Picker picker when shown.Index >= 0: picker.SelectedIndex = shown.Index; return;
                case VisualElement view when !view.IsEnabled: Write($"? \"{target}\" is disabled"); return;
                case Button button: ((IButtonController)button).SendClicked(); return;
                case ImageButton button: ((IButtonController)button).SendClicked(); return;
                case Syncfusion.iOS.TreeView.TreeViewItem row: Tree.Tap(row); return;
            }
            for (var element = shown.Element as Element; element != null && element != shown.List && !(element is Page); element = element.Parent)
                if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(view);
                    return;
                }
            if (shown.List != null)
                Select(shown);
            else
                Write($"? \"{target}\" does nothing when tapped");
        });

        /// <summary>Selects item N (from 1) of a picker or list.</summary>
        public string Pick(string target, int n) => On(target, shown =>
        {
            if (shown.Element is Picker picker && n >= 1 && n <= picker.Items.Count)
                picker.SelectedIndex = n - 1;
            else if (new Screen(App).Shown.FirstOrDefault(s => s.List == shown.Element && s.Number == n) is Shown row)
                Select(row);
            else
                Write($"? \"{target}\" has no item {n}");
        });

        static void Select(Shown row)
        {
            switch (row.List)
            {
                case ListView list when row.Group >= 0: list.NotifyRowTapped(row.Group, row.Index, row.Cell); break;
                case ListView list: list.NotifyRowTapped(row.Index, row.Cell); break;
                case CarouselView carousel: carousel.Position = row.Index; break;
                case SelectableItemsView items when items.SelectionMode == SelectionMode.Multiple: items.SelectedItems.Add(row.Item); break;
                case SelectableItemsView items: items.SelectedItem = row.Item; break;
            }
        }

        public string Toggle(string target) => On(target, shown =>
        {
            switch (shown.Cell as SwitchCell ?? shown.Element)
            {
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; break;
                case CheckBox check: check.IsChecked = !check.IsChecked; break;
                case SwitchCell cell: cell.On = !cell.On; break;
                default: Write($"? \"{target}\" is no switch"); break;
            }
        });

        /// <summary>Answers the dialog opened first: with a button's text, or a prompt's text.</summary>
        public string Answer(string text) => Command(() =>
        {
            if (dialogs.Count == 0)
            {
                Write("? no dialog is open");
                return;
            }
            var dialog = dialogs[0];
            dialogs.RemoveAt(0);
            dialog.Answer(text);
        });

        /// <summary>The phone's back button: the top modal page goes unless it keeps the press; else the main page handles it.</summary>
        public string Back() => Command(() =>
        {
            var top = Screen.TopPage(App);
            for (var page = Screen.Leaf(top); page != null; page = page.Parent as Page)
                if (page is FlyoutPage flyout && flyout.IsPresented)
                {
                    flyout.IsPresented = false;
                    return;
                }
            if (App.MainPage.Navigation.ModalStack.Count > 0)
            {
                if (!top.SendBackButtonPressed())
                    App.MainPage.Navigation.PopModalAsync();
            }
            else if (top != null && !top.SendBackButtonPressed())
                Write("(back leaves the app)");
        });

        /// <summary>Lets the app work for a while; the page is printed once, at the end.</summary>
        public string Wait(double seconds)
        {
            commandRunning = true;
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
            return Show();
        }

        /// <summary>Runs one typed command line; false once the phone is to stop.</summary>
        public bool Run(string line)
        {
            var words = line.Trim().Split(' ', 2);
            var verb = words[0].ToLowerInvariant();
            var rest = words.Length > 1 ? words[1].Trim() : "";
            switch (verb)
            {
                case "": break;
                case "show": Show(); break;
                case "type":
                    var (target, text) = rest.StartsWith('"') && rest.IndexOf('"', 1) > 0
                        ? (rest.Substring(1, rest.IndexOf('"', 1) - 1), rest.Substring(rest.IndexOf('"', 1) + 1).Trim())
                        : (rest.Split(' ', 2)[0], rest.Contains(' ') ? rest.Split(' ', 2)[1] : "");
                    Type(target, text);
                    break;
                case "tap": Tap(rest); break;
                case "pick" when int.TryParse(rest.Split(' ').Last(), out var n):
                    Pick(rest.Substring(0, rest.LastIndexOf(' ') + 1).Trim(), n);
                    break;
                case "toggle": Toggle(rest); break;
                case "answer": Answer(rest); break;
                case "back": Back(); break;
                case "wait" when double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var seconds):
                    Wait(seconds);
                    break;
                case "quit": Quit = true; break;
                default: Write("? commands: show, type TARGET TEXT, tap TARGET, pick TARGET N, toggle TARGET, answer TEXT, back, wait SECONDS, quit"); break;
            }
            return !Quit;
        }
    }
}
