using Syncfusion.XForms.TreeView;
using CoreGraphics;
using System;
using System.Collections.ObjectModel;
using Syncfusion.XForms.iOS.TreeView;
using Syncfusion.iOS.TreeView;
using Xamarin.Forms;
using Syncfusion.TreeView.Engine;
using System.Runtime;
using System.Runtime.CompilerServices;
using SolnoDor = Syncfusion.iOS.TreeView.SolnoDor;

[assembly: Xamarin.Forms.Dependency(typeof(TreeViewDependencyService))]
namespace Syncfusion.XForms.iOS.TreeView
{
    ///<summary>
    /// Which contains methods related to treeview operation.
    ///</summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    class TreeViewDependencyService : ITreeViewDependencyService
    {
        #region ITreeViewDependencyService

        /// <summary>
        /// Method to collapse node.
        /// </summary>  
        /// <param name="nativetreeview">NativeTreeView param.</param>
        /// <param name="item">Node param.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CollapseNode(object nativetreeview, TreeViewNode item)
        {
            // Nothing happens when the node is null or the argument is not the native tree view,
            // so a call made before the renderer exists does nothing.
            if (item != null && (nativetreeview as SolnoDor) != null)
                (nativetreeview as SolnoDor).TreeViewAdapter.CollapseNode(item);
        }
        /// <summary>
        /// Method to collapse nodes.
        /// </summary>  
        /// <param name="nativetreeview">NativeTreeView param.</param>
        /// <param name="level">int param.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CollapseNodes(object nativetreeview, int level)
        {
            // The level is passed through unchecked; the collapse is done by the shared level
            // method with false meaning collapse.
            if ((nativetreeview as SolnoDor) != null)
                (nativetreeview as SolnoDor).TreeViewAdapter.ExpandCollapseToLevel(level, false);
        }
        /// <summary>
        /// Method to Expand node.
        /// </summary>  
        /// <param name="nativetreeview">NativeTreeView param.</param>
        /// <param name="item">Node param.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExpandNode(object nativetreeview, TreeViewNode item)
        {
            if (item != null && (nativetreeview as SolnoDor) != null)
                (nativetreeview as SolnoDor).TreeViewAdapter.ExpandNode(item);
        }
        /// <summary>
        /// Method to Expand nodes.
        /// </summary>  
        /// <param name="nativetreeview">NativeTreeView param.</param>
        /// <param name="level">int param.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExpandNodes(object nativetreeview, int level)
        {
            // Same level method as the collapse path, with true meaning expand.
            if ((nativetreeview as SolnoDor) != null)
                (nativetreeview as SolnoDor).TreeViewAdapter.ExpandCollapseToLevel(level, true);
        }
        /// <summary>
        /// Method to Expand all nodes.
        /// </summary>  
        /// <param name="nativetreeview">NativeTreeView param.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExpandAll(object nativetreeview)
        {
            // Nothing happens when the argument is not the native tree view.
            if ((nativetreeview as SolnoDor) != null)
                (nativetreeview as SolnoDor).TreeViewAdapter.ExpandAll();
        }
        /// <summary>
        /// Method to Collapse all nodes.
        /// </summary>  
        /// <param name="nativetreeview">NativeTreeView param.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CollapseAll(object nativetreeview)
        {
            if ((nativetreeview as SolnoDor) != null)
                (nativetreeview as SolnoDor).TreeViewAdapter.CollapseAll();
        }
        /// <summary>
        /// Method to refresh treeview.
        /// </summary>  
        /// <param name="nativetreeview">NativeTreeView param.</param>
        /// <param name="canResetNodeView">bool param.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshView(object nativetreeview, bool canResetNodeView = false)
        {
            // The flag is passed straight through to the adapter and decides whether node views
            // are rebuilt as well as refreshed.
            if ((nativetreeview as SolnoDor) != null)
                (nativetreeview as SolnoDor).TreeViewAdapter.ResetTreeViewItems(canResetNodeView);
        }
        /// <summary>
        /// Method to BringintoView 
        /// </summary>
        /// <param name="nativetreeview">NativeTreeView param.</param>
        /// <param name="item">Node Param</param>
        /// <param name="disableAnimation">bool param.</param>
        /// <param name="canExpand">bool param.</param>
        /// <param name="scrollToPosition">scroll position</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BringIntoView(object nativetreeview, TreeViewNode item, bool disableAnimation, bool canExpand = false, Syncfusion.XForms.TreeView.ScrollToPosition scrollToPosition = Syncfusion.XForms.TreeView.ScrollToPosition.MakeVisible)
        {
            // The cast gives null for any other object type, so the null check below also covers a
            // wrong argument.
            var treeView = (nativetreeview as SolnoDor);
            // The Forms scroll position is turned into the grid scroll position by its integer
            // value, so both enums must keep matching numeric values.
            if (item != null && treeView != null) treeView.BringIntoView(item, disableAnimation, canExpand, (Syncfusion.GridCommon.Scroll.ScrollToPosition)Syncfusion.Utility.EnumUtility.Parse(typeof(Syncfusion.GridCommon.Scroll.ScrollToPosition), ((int)scrollToPosition).ToString(), true));
        }

        /// <summary>
        /// This overload takes the bound data object instead of the node and converts the scroll
        /// position in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BringIntoView(object nativetreeview, Object dataObject, bool disableAnimation, bool canExpand = false, Syncfusion.XForms.TreeView.ScrollToPosition scrollToPosition = Syncfusion.XForms.TreeView.ScrollToPosition.MakeVisible)
        {
            var treeView = (nativetreeview as SolnoDor);
            // Nothing happens when the data object is null.
            if (dataObject != null && treeView != null) treeView.BringIntoView(dataObject, disableAnimation, canExpand, (Syncfusion.GridCommon.Scroll.ScrollToPosition)Syncfusion.Utility.EnumUtility.Parse(typeof(Syncfusion.GridCommon.Scroll.ScrollToPosition), ((int)scrollToPosition).ToString(), true));
        }

        /// <summary>
        /// Method ti reset the tree view item.
        /// </summary>
        /// <param name="nativetreeview">NativeTreeView param.</param>
        /// <param name="dataObject">Refresh the tree view item for corresponding data object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetTreeViewItems(object nativetreeview, object dataObject = null)
        {
        }

        /// <summary>
        /// Writes the exception a platform step caught to the device log under the step's name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleException(string source, Exception exception)
        {
            System.Diagnostics.Debug.WriteLine(source + ": " + exception);
        }

        /// <summary>
        /// Gets the nodes whose check box is checked, in tree order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObservableCollection<TreeViewNode> GetCheckedNodes(object nativetreeview)
        {
            var checkedNodes = new ObservableCollection<TreeViewNode>();
            var treeView = nativetreeview as SolnoDor;
            if (treeView != null && treeView.View != null)
                AddCheckedNodes(treeView.View.Nodes, checkedNodes);
            return checkedNodes;
        }

        static void AddCheckedNodes(TreeViewNodeCollection nodes, ObservableCollection<TreeViewNode> checkedNodes)
        {
            foreach (var node in nodes)
            {
                if (node.IsChecked == true)
                    checkedNodes.Add(node);
                AddCheckedNodes(node.ChildNodes, checkedNodes);
            }
        }

        #endregion
    }
}
