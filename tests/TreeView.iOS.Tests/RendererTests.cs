using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Foundation;
using Syncfusion.iOS.TreeView;
using Syncfusion.TreeView.Engine;
using TreeViewExample;
using UIKit;
using Xamarin.Forms;
using Xunit;
using FormsTreeView = Syncfusion.XForms.TreeView.SolnoDor;

namespace TreeView.iOS.Tests
{
    // Through the renderer on the iOS stand-in, as the iOS host shows the Forms tree view.
    public class RendererTests
    {
        /// <summary>
        /// Tests that put the Forms tree view, aliased FormsTreeView, into a TreeViewHost of 320 by
        /// 480. They check the rows shown, their indentation and order, the events raised by taps,
        /// selection, changes to ItemsSource and ItemTemplate, and unbound nodes added through
        /// Nodes. Shown reads the text of each row the host currently shows. Bound gives every
        /// bound test the same tree: A with children A1 and A2, then B, with each row showing a
        /// label bound to Name.
        /// </summary>
        static Folder F(string name, params Folder[] children) => new Folder { Name = name, Children = new ObservableCollection<Folder>(children) };

        static TreeViewNode N(string content, params TreeViewNode[] children)
        {
            var node = new TreeViewNode { Content = content };
            foreach (var child in children)
                node.ChildNodes.Add(child);
            return node;
        }

        static string Shown(TreeViewHost host) => string.Join(",", host.Rows.Select(TreeViewHost.Text));

        static FormsTreeView Bound() => new FormsTreeView
        {
            ChildPropertyName = "Children",
            ItemsSource = new ObservableCollection<Folder> { F("A", F("A1"), F("A2")), F("B") },
            ItemTemplate = new DataTemplate(() =>
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, "Name");
                return label;
            }),
        };

        [Fact]
        public void TapOnBoundRowExpandsSelectsAndCollapses()
        {
            var treeView = Bound();
            var events = new List<string>();
            treeView.ItemTapped += (s, e) => events.Add("tapped " + ((Folder)e.Node.Content).Name);
            treeView.NodeExpanded += (s, e) => events.Add("expanded " + ((Folder)e.Node.Content).Name);
            treeView.NodeCollapsed += (s, e) => events.Add("collapsed " + ((Folder)e.Node.Content).Name);
            var host = new TreeViewHost(treeView, 320, 480);
            Assert.Equal("A,B", Shown(host));

            // A plain tap on a row both expands it and selects its item.
            host.Tap(host.Rows[0]);
            Assert.Equal("A,A1,A2,B", Shown(host));
            // A child row is indented exactly one IndentWidth further than its parent row.
            Assert.Equal(TreeViewHost.Indent(host.Rows[0]) + treeView.IndentWidth, TreeViewHost.Indent(host.Rows[1]));
            Assert.True(host.Rows[1].Frame.Y > host.Rows[0].Frame.Y);
            Assert.Equal("A", ((Folder)treeView.SelectedItem).Name);

            host.Tap(host.Rows[0]);
            Assert.Equal("A,B", Shown(host));
            // Each tap raises ItemTapped before the expand or collapse event.
            Assert.Equal(new[] { "tapped A", "expanded A", "tapped A", "collapsed A" }, events);

            // A tap on a clickable child of the content is the row's tap too.
            var child = host.Rows[0].Subviews.OfType<TreeNodeView>().Single().ContentView.Subviews.First();
            child.GestureRecognizers.OfType<UITapGestureRecognizer>().First(r => r.NumberOfTapsRequired == 1).Fire();
            // Timers due within the next second run here, and only then does the row show as
            // expanded again.
            NSTimer.RunDue(System.TimeSpan.FromSeconds(1));
            Assert.Equal("A,A1,A2,B", Shown(host));

            // Turning selection off on the iOS view clears the selection.
            host.Renderer.NativeView.Subviews.OfType<SolnoDor>().Single().SelectionMode = Syncfusion.XForms.TreeView.SelectionMode.None;
            Assert.Empty(treeView.SelectedItems);
            Assert.Null(treeView.SelectedItem);
        }

        [Fact]
        public void ExpanderTemplateShowsAndExpandsTheRow()
        {
            var treeView = Bound();
            treeView.ExpanderTemplate = new DataTemplate(() => new Label { Text = ">" });
            var host = new TreeViewHost(treeView, 320, 480);

            // With an expander template, a tap on the expander expands the row.
            host.Tap(host.Rows[0], onExpander: true);
            Assert.Equal("A,A1,A2,B", Shown(host));
        }

        [Fact]
        public void HandledTapNeitherExpandsNorSelects()
        {
            var treeView = Bound();
            // Marking the tap as handled stops both the expand and the selection.
            treeView.ItemTapped += (s, e) => e.Handled = true;
            var host = new TreeViewHost(treeView, 320, 480);

            host.Tap(host.Rows[0]);

            Assert.Equal("A,B", Shown(host));
            Assert.Null(treeView.SelectedItem);
        }

        [Fact]
        public void NewItemsSourceAndTemplateReachTheShownRows()
        {
            var treeView = Bound();
            var host = new TreeViewHost(treeView, 320, 480);

            treeView.ItemsSource = new ObservableCollection<Folder> { F("C"), F("D"), F("E") };
            Assert.Equal("C,D,E", Shown(host));

            // The new template is applied to rows already shown, so every row shows "x".
            treeView.ItemTemplate = new DataTemplate(() => new Label { Text = "x" });
            Assert.Equal("x,x,x", Shown(host));
        }

        [Fact]
        public void UnboundNodesShowAndExpandFromTheExpander()
        {
            // This tree view has no ItemsSource. Its nodes are added straight to Nodes.
            var treeView = new FormsTreeView();
            treeView.Nodes.Add(N("r1", N("c1", N("g1"))));
            treeView.Nodes.Add(N("r2"));
            var host = new TreeViewHost(treeView, 320, 480);
            Assert.Equal("r1,r2", Shown(host));

            host.Tap(host.Rows[0], onExpander: true);
            Assert.Equal("r1,c1,r2", Shown(host));
            Assert.Equal(TreeViewHost.Indent(host.Rows[0]) + treeView.IndentWidth, TreeViewHost.Indent(host.Rows[1]));
            // A tap on the expander expands the row without selecting it.
            Assert.Null(treeView.SelectedItem);

            treeView.ExpandAll();
            Assert.Equal("r1,c1,g1,r2", Shown(host));

            // Refreshing keeps the current expanded state.
            treeView.RefreshView();
            Assert.Equal("r1,c1,g1,r2", Shown(host));

            // Bringing a nested node into view expands its collapsed parents.
            treeView.CollapseAll();
            treeView.BringIntoView(treeView.Nodes[0].ChildNodes[0].ChildNodes[0]);
            Assert.Equal("r1,c1,g1,r2", Shown(host));
            treeView.CollapseAll();
            // BringIntoView also accepts the content value "g1" instead of the node.
            treeView.BringIntoView("g1");
            Assert.Equal("r1,c1,g1,r2", Shown(host));
        }
    }
}
