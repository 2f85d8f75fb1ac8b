namespace Syncfusion.TreeView.Engine
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Linq;
    using Syncfusion.TreeView.Engine.Helpers;

    internal partial class TreeQueryableCollectionView
    {
        #region Methods

        /// <summary>
        /// Watches the source and every node's child items for added and removed items.
        /// </summary>
        internal void ChildItems_CollectionChanged()
        {
            WatchItems(this.Source);
            WatchChildItems(this.Nodes);
        }

        private void WatchChildItems(TreeViewNodeCollection nodes, bool watch = true)
        {
            foreach (var node in nodes)
            {
                WatchItems(node.ChildItems, watch);
                WatchChildItems(node.ChildNodes, watch);
            }
        }

        /// <summary>Watches the items, or with watch false stops watching them.</summary>
        private void WatchItems(IEnumerable items, bool watch = true)
        {
            var notifier = items as INotifyCollectionChanged;
            if (notifier != null)
            {
                // Removing first keeps a single subscription.
                notifier.CollectionChanged -= ChildItems_CollectionChanged;
                if (watch)
                    notifier.CollectionChanged += ChildItems_CollectionChanged;
            }
        }

        /// <summary>
        /// Mirrors a change of the source or of a node's child items in the nodes. A node whose
        /// children are not loaded only updates HasChildNodes; they load when it expands.
        /// </summary>
        private void ChildItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var items = sender as IEnumerable;
            TreeViewNode parentNode = null;
            var nodes = this.Nodes;
            if (sender != this.Source)
            {
                parentNode = nodes.Count > 0 ? nodes[0].GetNodeWithContent((object n) => (n as TreeViewNode).ChildItems == sender) : null;
                if (parentNode == null)
                    return;
                nodes = parentNode.ChildNodes;
                if (nodes.Count == 0 && !parentNode.IsExpanded)
                {
                    parentNode.HasChildNodes = items.IsQueryable();
                    return;
                }
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                nodes.Clear();
                CreateTreeNodes(items, nodes, false, parentNode);
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        var oldNode = nodes.FirstOrDefault(n => n.Item == item);
                        if (oldNode != null)
                            nodes.Remove(oldNode);
                    }
                }

                if (e.NewItems != null)
                {
                    var index = e.NewStartingIndex;
                    foreach (var item in e.NewItems)
                    {
                        var node = CreateTreeNode(item, false, parentNode);
                        nodes.Insert(index >= 0 && index <= nodes.Count ? index++ : nodes.Count, node);
                    }
                }
            }

            ChildItems_CollectionChanged();
        }

        #endregion
    }
}
