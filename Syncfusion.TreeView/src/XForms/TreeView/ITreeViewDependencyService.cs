using Syncfusion.TreeView.Engine;
using System;
using System.Collections.ObjectModel;
using Syncfusion.XForms.TreeView;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Implemented per platform; every member takes the platform tree view as an untyped object,
    /// which each platform casts to its own control type.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal interface ITreeViewDependencyService
    {
        /// <summary>
        /// Redraws the platform tree view; canResetNodeView tells it whether node views may be
        /// rebuilt as well as refreshed.
        /// </summary>
        void RefreshView(Object nativetreeview, bool canResetNodeView);
        /// <summary>
        /// This will be called on UWP when ExpandAll method is called.
        /// </summary>
        /// <param name="nativetreeview"></param>
        void ExpandAll(Object nativetreeview);

        /// <summary>
        /// This will be called on UWP when CollapseAll method is called.
        /// </summary>
        /// <param name="nativetreeview"></param>
        void CollapseAll(Object nativetreeview);

        /// <summary>
        /// This will be called on UWP when ExpandNode method is called.
        /// </summary>
        /// <param name="nativetreeview"></param>
        /// <param name="item"></param>
        void ExpandNode(Object nativetreeview,TreeViewNode item);

        /// <summary>
        /// This will be called on UWP when CollapseNode method is called.
        /// </summary>
        /// <param name="nativetreeview"></param>
        /// <param name="item"></param>
        void CollapseNode(Object nativetreeview,TreeViewNode item);

        /// <summary>
        /// This will be called on UWP when CollapseNodes method is called.
        /// </summary>
        /// <param name="nativetreeview"></param>
        /// <param name="level"></param>
        void CollapseNodes(Object nativetreeview, int level);

        /// <summary>
        /// Expands nodes using level as the depth limit, mirroring CollapseNodes.
        /// </summary>
        void ExpandNodes(Object nativetreeview, int level);

        /// <summary>
        /// This will be called when after touch events are completed.
        /// </summary>
        /// <param name="nativetreeview"></param>
        /// <param name="item"></param>
        void BringIntoView(object nativetreeview, TreeViewNode item, bool disableAnimation,bool canExpand, ScrollToPosition scrollToPosition = ScrollToPosition.Start);

        /// <summary>
        /// This will be called when after touch events are completed.
        /// </summary>
        /// <param name="nativetreeview"></param>
        /// <param name="dataObject"></param>
        /// <param name="disableAnimation"></param>
        /// <param name="scrollToPosition"></param>
        void BringIntoView(object nativetreeview, object dataObject, bool disableAnimation, bool canExpand, ScrollToPosition scrollToPosition = ScrollToPosition.Start);

        /// <summary>
        /// Rebuilds the platform item views; when dataObject is left null, no single data object is
        /// passed to narrow the reset.
        /// </summary>
        void ResetTreeViewItems(object nativetreeview, object dataObject=null);

        /// <summary>
        /// Reports an exception that a platform step caught, under the name of that step.
        /// </summary>
        void HandleException(string source, Exception exception);


        /// <summary>
        /// Returns the checked nodes as an observable collection, so callers can follow later
        /// changes to it.
        /// </summary>
        ObservableCollection<TreeViewNode> GetCheckedNodes(object nativetreeview);
    }
}
