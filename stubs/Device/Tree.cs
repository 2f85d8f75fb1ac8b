// The phone's part of showing the Forms tree view: its iOS view and renderer on the iOS stand-in, at the screen's size.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CoreGraphics;
using Foundation;
using Syncfusion.iOS.TreeView;
using Syncfusion.XForms.iOS.TreeView;
using UIKit;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.iOS;
using FormsTreeView = Syncfusion.XForms.TreeView.SolnoDor;

namespace Handset
{
    static class Tree
    {
        static readonly ConditionalWeakTable<FormsTreeView, IVisualElementRenderer> renderers = new ConditionalWeakTable<FormsTreeView, IVisualElementRenderer>();

        static Tree()
        {
            SolnoDorRenderer.Init();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        /// <summary>The rows the tree view shows, top to bottom, laid out on the phone's screen.</summary>
        public static List<TreeViewItem> Rows(FormsTreeView tree)
        {
            var renderer = renderers.GetValue(tree, Platform.CreateRenderer);
            var size = Xamarin.Forms.Device.Info.ScaledScreenSize;
            tree.Layout(new Rectangle(0, 0, size.Width, size.Height));
            renderer.NativeView.Frame = new CGRect(0, 0, size.Width, size.Height);
            renderer.NativeView.LayoutIfNeeded();
            var container = renderer.NativeView.Subviews.OfType<Syncfusion.iOS.TreeView.SolnoDor>().Single().Subviews.Single();
            return container.Subviews.OfType<TreeViewItem>().OrderBy(row => row.Frame.Y).ToList();
        }

        static TreeNodeView NodeView(TreeViewItem row) => row.Subviews.OfType<TreeNodeView>().Single();

        /// <summary>The Forms view the item template made for the row.</summary>
        public static Element Content(TreeViewItem row) => NodeView(row).ContentView.Subviews.OfType<IVisualElementRenderer>().First().Element;

        /// <summary>How deep the row is, and whether it opens.</summary>
        public static string State(TreeViewItem row)
        {
            var node = row.TreeViewItemInfo.Node;
            return new string(' ', 2 * node.Level) + (node.HasChildNodes ? (node.IsExpanded ? "- " : "+ ") : "  ");
        }

        /// <summary>Taps the row's content, as a finger does, and runs what the tap scheduled.</summary>
        public static void Tap(TreeViewItem row)
        {
            NodeView(row).ContentView.GestureRecognizers.OfType<UITapGestureRecognizer>().First(r => r.NumberOfTapsRequired == 1).Fire();
            NSTimer.RunDue(TimeSpan.FromSeconds(1));
        }
    }
}
