using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using Syncfusion.iOS.TreeView;
using Syncfusion.XForms.iOS.TreeView;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.iOS;
using FormsTreeView = Syncfusion.XForms.TreeView.SolnoDor;

namespace TreeViewExample
{
    /// <summary>
    /// Does what an iOS app does to show a Forms tree view: creates its renderer from the export
    /// attribute, gives it a frame, lays it out, and passes taps on to the rows.
    /// </summary>
    public class TreeViewHost
    {
        static TreeViewHost()
        {
            SolnoDorRenderer.Init();
            Forms.Init();
        }

        public TreeViewHost(FormsTreeView treeView, double width, double height)
        {
            TreeView = treeView;
            Renderer = Platform.CreateRenderer(treeView);
            treeView.Layout(new Rectangle(0, 0, width, height));
            Renderer.NativeView.Frame = new CGRect(0, 0, width, height);
            Renderer.NativeView.LayoutIfNeeded();
        }

        public FormsTreeView TreeView { get; }

        public IVisualElementRenderer Renderer { get; }

        /// <summary>
        /// Gets the rows shown, top to bottom.
        /// </summary>
        public List<TreeViewItem> Rows
        {
            get
            {
                var container = Renderer.NativeView.Subviews.OfType<Syncfusion.iOS.TreeView.SolnoDor>().Single().Subviews.Single();
                return container.Subviews.OfType<TreeViewItem>().OrderBy(row => row.Frame.Y).ToList();
            }
        }

        /// <summary>
        /// Gets the text a row shows.
        /// </summary>
        public static string Text(TreeViewItem row)
        {
            var content = NodeView(row).ContentView.Subviews.OfType<IVisualElementRenderer>().First();
            return (content.Element as Label)?.Text;
        }

        /// <summary>
        /// Gets how far a row's node view is indented.
        /// </summary>
        public static double Indent(TreeViewItem row)
        {
            return NodeView(row).Frame.X;
        }

        /// <summary>
        /// Taps the row's content, or its expander, and lets the run loop run what the tap
        /// scheduled.
        /// </summary>
        public void Tap(TreeViewItem row, bool onExpander = false)
        {
            var view = onExpander ? NodeView(row).ExpanderView.Subviews.First() : NodeView(row).ContentView;
            view.GestureRecognizers.OfType<UITapGestureRecognizer>().First(r => r.NumberOfTapsRequired == 1).Fire();
            NSTimer.RunDue(TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Writes each row: its text at its indent, its level and whether it is expanded.
        /// </summary>
        public void Print()
        {
            foreach (var row in Rows)
            {
                var node = row.TreeViewItemInfo.Node;
                var state = node.HasChildNodes ? (node.IsExpanded ? "expanded" : "collapsed") : "leaf";
                Console.WriteLine($"{new string(' ', (int)(Indent(row) / 10))}{Text(row)}  (level {node.Level}, {state})");
            }
        }

        static TreeNodeView NodeView(TreeViewItem row) => row.Subviews.OfType<TreeNodeView>().Single();
    }
}
