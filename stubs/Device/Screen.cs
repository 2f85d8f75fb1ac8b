// Stands in for the phone's screen: the shown page as lines of text, and what each line lets the user touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;

namespace Handset
{
    /// <summary>One thing on the screen: its line, the words that name it, and the list row it sits in.</summary>
    public sealed class Shown
    {
        public object Element;
        public string Line;
        public string[] Keys;
        public bool InRow;
        public View List;
        public int Group = -1, Index = -1, Number;
        public object Item;
        public Cell Cell;
    }

    /// <summary>Reads the shown page into lines, in the order a user sees them.</summary>
    public sealed class Screen
    {
        static readonly ConditionalWeakTable<object, View> itemViews = new ConditionalWeakTable<object, View>();
        readonly Dictionary<object, string> names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
        public readonly List<Shown> Shown = new List<Shown>();
        public Page Page;

        /// <summary>The page on top: the last modal page, else the main page.</summary>
        public static Page TopPage(Application app)
        {
            var main = app?.MainPage;
            return main?.Navigation.ModalStack.LastOrDefault() ?? main;
        }

        /// <summary>The page whose content fills the screen, inside navigation, tab and flyout pages.</summary>
        public static Page Leaf(Page page) => page switch
        {
            FlyoutPage flyout => Leaf(flyout.Detail),
            IPageContainer<Page> container when container.CurrentPage != null => Leaf(container.CurrentPage),
            _ => page,
        };

        public Screen(Application app)
        {
            var top = TopPage(app);
            if (top == null)
                return;
            Page = Leaf(top);
            Add(Page, $"== {Page.GetType().Name}" + (string.IsNullOrEmpty(Page.Title) ? "" : $" \"{Page.Title}\""));
            for (Page page = Page; page != null; page = page.Parent as Page)
            {
                Draw(page);
                Name(page);
                if (page is TabbedPage tabs)
                    foreach (var tab in tabs.Children)
                        Add(tab, (tab == tabs.CurrentPage ? "tab* " : "tab  ") + tab.Title, tab.Title);
                if (page is FlyoutPage flyout && flyout.IsPresented)
                {
                    Add(page, "-- flyout --");
                    Walk(flyout.Flyout, 0);
                    Add(page, "-- page --");
                }
                else if (page is FlyoutPage closed)
                    Add(closed, "toolbar: " + closed.Flyout.Title, closed.Flyout.Title); // the bar's button that opens the flyout
            }
            foreach (var item in ToolbarItems(Page))
                Add(item, "toolbar: " + item.Text, item.Text, item.AutomationId);
            Walk(Page, 0);
        }

        static IEnumerable<ToolbarItem> ToolbarItems(Page page)
        {
            for (; page != null; page = page.Parent as Page)
                foreach (var item in page.ToolbarItems)
                    yield return item;
        }

        /// <summary>The text a view shows, for its line and its size.</summary>
        public static string TextOf(object element) => element switch
        {
            Label label => label.FormattedText?.ToString() ?? label.Text,
            Button button => button.Text,
            ImageButton image => (image.Source as FileImageSource)?.File,
            InputView input => (input as Entry)?.IsPassword == true ? new string('*', input.Text?.Length ?? 0) : input.Text,
            Picker picker => picker.SelectedItem == null ? null : picker.ItemDisplayBinding == null ? picker.SelectedItem.ToString() : picker.Items.ElementAtOrDefault(picker.SelectedIndex),
            DatePicker date => date.Date.ToString(date.Format),
            TimePicker time => DateTime.Today.Add(time.Time).ToString(time.Format),
            _ => null,
        };

        static string PlaceholderOf(object element) => element switch
        {
            Entry entry => entry.Placeholder,
            Editor editor => editor.Placeholder,
            SearchBar search => search.Placeholder,
            Picker picker => picker.Title,
            _ => null,
        };

        /// <summary>x:Name of the elements a XAML file names: the fields its class holds them in.</summary>
        void Name(object owner)
        {
            for (var type = owner.GetType(); type != null && type.Assembly != typeof(Element).Assembly; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (typeof(BindableObject).IsAssignableFrom(field.FieldType) && !field.Name.Contains('<') && field.GetValue(owner) is BindableObject named)
                        names.TryAdd(named, field.Name);
        }

        string NameOf(object element) => names.TryGetValue(element, out var name) ? name : (element as Element)?.AutomationId ?? (element as Element)?.StyleId;

        Shown Add(object element, string line, params string[] keys)
        {
            var shown = new Shown { Element = element, Line = line, Keys = keys.Append(NameOf(element)).Append((element as Element)?.AutomationId).Where(k => !string.IsNullOrEmpty(k)).ToArray() };
            Shown.Add(shown);
            return shown;
        }

        static string Pad(int depth) => new string(' ', 2 * depth);

        /// <summary>Marks an element as drawn by the platform, as a renderer does: its dialogs are sent and its layout measured from then on.</summary>
        static void Draw(object element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
        }

        static bool HasTap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        void Walk(Element element, int depth)
        {
            // Only IsVisible hides an element here; one with zero opacity or zero size, which a
            // real screen would not show, is still listed.
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            Draw(element);
            Name(element);
            var name = NameOf(element);
            var pad = Pad(depth);
            string Named(string kind) => name == null ? kind : kind + " " + name;
            var text = TextOf(element);
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(text))
                        Add(label, pad + (HasTap(label) ? "label (tap): " : "label: ") + text, text);
                    return;
                case Button button:
                    Add(button, pad + $"button: {text}" + (button.IsEnabled ? "" : " (disabled)"), text);
                    return;
                case ImageButton image:
                    Add(image, pad + $"button: {name ?? text}" + (image.IsEnabled ? "" : " (disabled)"), text);
                    return;
                case InputView input:
                    var kind = input is Editor ? "editor" : input is SearchBar ? "search" : "entry";
                    Add(input, pad + $"{Named(kind)} [{PlaceholderOf(input)}]: \"{text}\"" + (input.IsEnabled ? "" : " (disabled)"), PlaceholderOf(input));
                    return;
                case Switch toggle:
                    Add(toggle, pad + $"{Named("switch")}: {(toggle.IsToggled ? "on" : "off")}");
                    return;
                case CheckBox check:
                    Add(check, pad + $"{Named("checkbox")}: {(check.IsChecked ? "on" : "off")}");
                    return;
                case Picker picker:
                    Add(picker, pad + $"{Named("picker")} [{picker.Title}]: {text}", picker.Title);
                    for (int i = 0; i < picker.Items.Count; i++)
                        Add(picker, pad + $"  {i + 1}. {picker.Items[i]}", picker.Items[i]).Index = i;
                    return;
                case DatePicker or TimePicker:
                    Add(element, pad + $"{Named(element is DatePicker ? "date" : "time")}: {text}");
                    return;
                case WebView web:
                    Phone.Scripts(web);
                    Add(web, pad + $"{Named("web")}: " + web.Source switch { UrlWebViewSource url => url.Url, HtmlWebViewSource html => html.Html, _ => null });
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        Add(busy, pad + "(busy)");
                    return;
                case Syncfusion.XForms.TreeView.SolnoDor tree:
                    Add(tree, pad + $"{Named("tree")}:");
                    foreach (var row in Tree.Rows(tree))
                    {
                        var shown = Add(row, null);
                        var line = RowText(Tree.Content(row), null, depth + 1);
                        (shown.Line, shown.Keys) = (pad + "  " + Tree.State(row) + line, shown.Keys.Append(line).ToArray());
                    }
                    return;
                case ListView list:
                    Add(list, pad + $"{Named("list")}:");
                    Around(list.Header, () => Rows(list, depth + 1), list.Footer, depth + 1);
                    return;
                case ItemsView items:
                    Add(items, pad + $"{Named("list")}:");
                    Action rows = items.ItemsSource?.Cast<object>().Any() == true ? () => Rows(items, depth + 1) : () => Around(items.EmptyView, null, null, depth + 1);
                    Around((items as StructuredItemsView)?.Header, rows, (items as StructuredItemsView)?.Footer, depth + 1);
                    return;
            }
            if (element is View view && HasTap(view) && name != null)
                Add(view, pad + $"tap {name}:");
            // Children come in the order they were added, not where layout places them, so a
            // Grid's cells are listed in markup order rather than by row and column.
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, depth + (element is Page ? 1 : 0));
        }

        /// <summary>A list's header, its rows, then its footer: views shown as views, anything else as its text.</summary>
        void Around(object header, Action rows, object footer, int depth)
        {
            foreach (var part in new[] { header, rows, footer })
                if (part is Action shown)
                    shown();
                else if (part is View view)
                    Walk(view, depth);
                else if (part != null)
                    Add(part, Pad(depth) + part);
        }

        /// <summary>A list's rows, each as one line of what its template shows.</summary>
        void Rows(ListView list, int depth)
        {
            var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            int number = 0;
            if (!list.IsGroupingEnabled)
            {
                // Every row is listed, including rows a real screen would leave scrolled out of
                // view.
                for (int i = 0; i < rows.Count; i++)
                    Row(list, -1, i, ++number, rows[i], rows[i].BindingContext, depth);
                return;
            }
            for (int g = 0; g < rows.Count; g++)
            {
                var group = rows.GetGroup(g);
                Add(list, Pad(depth) + "# " + RowText(group.HeaderContent, group.HeaderContent?.BindingContext, depth));
                for (int i = 0; i < group.Count; i++)
                    Row(list, g, i, ++number, group[i], group[i].BindingContext, depth);
            }
        }

        void Rows(ItemsView items, int depth)
        {
            var groups = (items as GroupableItemsView)?.IsGrouped == true ? items.ItemsSource?.Cast<object>() : new object[] { items.ItemsSource };
            int g = 0, number = 0;
            foreach (var group in groups ?? Enumerable.Empty<object>())
            {
                if (group != items.ItemsSource)
                    Add(items, Pad(depth) + "# " + RowText(ItemView(items, ((GroupableItemsView)items).GroupHeaderTemplate, group), group, depth));
                int i = 0;
                foreach (var item in (group as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
                    Row(items, g, i++, ++number, ItemView(items, items.ItemTemplate, item), item, depth);
                g++;
            }
        }

        /// <summary>The view a collection view's template makes for an item, kept while the item lives.</summary>
        static View ItemView(ItemsView owner, DataTemplate template, object item)
        {
            if (template == null || item == null)
                return null;
            // Forms recycles item views as a list scrolls; here one view is kept per item while
            // the item object lives, so its state carries over between screen reads.
            if (itemViews.TryGetValue(item, out var view) && view.Parent == owner)
                return view;
            template = template is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : template;
            view = template.CreateContent() as View;
            if (view != null)
            {
                view.BindingContext = item;
                view.Parent = owner;
                itemViews.AddOrUpdate(item, view);
            }
            return view;
        }

        void Row(View list, int group, int index, int number, object content, object item, int depth)
        {
            var row = Add(list, null, item?.ToString());
            var first = Shown.Count;
            var selected = list switch
            {
                ListView view => view.SelectedItem == item,
                SelectableItemsView view => view.SelectedItem == item || view.SelectedItems?.Contains(item) == true,
                _ => false,
            };
            row.Line = Pad(depth) + $"{number}.{(selected ? "*" : "")} " + RowText(content, item, depth);
            row.Number = number;
            foreach (var shown in Shown.Skip(first - 1))
            {
                shown.List = list;
                shown.Group = group;
                shown.Index = index;
                shown.Item = item;
                shown.Cell = content as Cell;
            }
        }

        /// <summary>The row's shown parts joined on one line; the parts stay touchable, marked as in the row.</summary>
        string RowText(object content, object item, int depth)
        {
            switch (content)
            {
                case TextCell cell:
                    return cell.Text + (string.IsNullOrEmpty(cell.Detail) ? "" : " | " + cell.Detail);
                case SwitchCell cell:
                    return $"{cell.Text}: {(cell.On ? "on" : "off")}";
                case EntryCell cell:
                    return $"{cell.Label}: \"{cell.Text}\"";
                case ViewCell cell:
                    content = cell.View;
                    break;
                case null:
                    return item?.ToString();
            }
            var first = Shown.Count;
            Walk((Element)content, depth);
            var parts = Shown.Skip(first).ToList();
            foreach (var part in parts)
                part.InRow = true;
            return string.Join(" | ", parts.Select(p => p.Element is Button || p.Element is ImageButton ? "[" + (p.Element is ImageButton ? NameOf(p.Element) ?? TextOf(p.Element) : TextOf(p.Element)) + "]" : TextOf(p.Element) ?? p.Line.Trim()));
        }

        public string Text()
        {
            var text = new StringBuilder();
            foreach (var shown in Shown)
                if (!shown.InRow && shown.Line != null)
                    text.AppendLine(shown.Line);
            return text.ToString();
        }

        /// <summary>The thing a target names: its x:Name, AutomationId, text or placeholder; exact words first, then a part.</summary>
        public Shown Find(string target)
        {
            target = target.Trim();
            return Shown.FirstOrDefault(s => s.Keys.Any(k => string.Equals(k.Trim(), target, StringComparison.OrdinalIgnoreCase)))
                ?? Shown.FirstOrDefault(s => s.Keys.Any(k => k.Contains(target, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
