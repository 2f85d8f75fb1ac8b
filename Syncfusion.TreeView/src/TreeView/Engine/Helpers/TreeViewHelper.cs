namespace Syncfusion.TreeView.Engine.Helpers
{
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using Xamarin.Forms.Internals;

    /// <summary>
    /// Helpers the engine uses on data items and node states.
    /// </summary>
    [Preserve(AllMembers = true)]
    internal static class TreeViewHelper
    {
        #region Item Properties

        /// <summary>
        /// Sets the named property of the record; an unknown name sets nothing.
        /// </summary>
        internal static void SetValue(object record, string propertyName, object value)
        {
            var property = GetProperty(record, propertyName);
            if (property != null)
                property.SetValue(record, value);
        }

        /// <summary>
        /// Gets the named property of the record, or null when it has none.
        /// </summary>
        internal static object GetValue(object record, string propertyName)
        {
            var property = GetProperty(record, propertyName);
            return property != null ? property.GetValue(record) : null;
        }

        private static PropertyInfo GetProperty(object record, string propertyName)
        {
            PropertyInfo property = null;
            if (record != null && propertyName != null)
                new PropertyInfoCollection(record.GetType()).TryGetValue(propertyName, out property);
            return property;
        }

        #endregion

        #region IsChecked

        /// <summary>
        /// Gives the node and all its descendants the same checked state.
        /// </summary>
        internal static void UpdateIsCheckedPropertyToAllChildNodes(TreeViewNode node, bool isChecked)
        {
            node.SetIsChecked(isChecked);
            foreach (var child in node.ChildNodes)
                UpdateIsCheckedPropertyToAllChildNodes(child, isChecked);
        }

        /// <summary>
        /// Derives the node and its descendants' checked state from the checked items, children
        /// first. The items are also synced from the nodes when canUpdateCheckedItems is set.
        /// </summary>
        internal static void UpdateIsCheckedPropertyToAllChildNodes(TreeViewNode node, ObservableCollection<object> checkedItems, bool canUpdateCheckedItems)
        {
            var view = node.CollectionView;
            foreach (var child in node.ChildNodes)
                UpdateIsCheckedPropertyToAllChildNodes(child, checkedItems, canUpdateCheckedItems);
            if (view == null)
                return;
            view.UpdateIsCheckedBasedOnCheckedItems(node, node.ChildNodes, GetIsChecked(node.Item, checkedItems));
            if (canUpdateCheckedItems)
                view.UpdateCheckedItems(node);
        }

        /// <summary>
        /// An item is checked when the checked items hold it.
        /// </summary>
        internal static bool GetIsChecked(object item, ObservableCollection<object> checkedItems)
        {
            return checkedItems != null && checkedItems.Contains(item);
        }

        #endregion

        #region Extensions

        /// <summary>
        /// True only for a boolean value that is true.
        /// </summary>
        internal static bool IsNotNullAndTrue(this object value)
        {
            return value is true;
        }

        /// <summary>
        /// True only for a boolean value that is false.
        /// </summary>
        internal static bool IsNotNullAndFalse(this object value)
        {
            return value is false;
        }

        /// <summary>
        /// True for a list that holds at least one item.
        /// </summary>
        internal static bool IsNotNullOrEmpty(this IList list)
        {
            return list != null && list.Count > 0;
        }

        /// <summary>
        /// True for a collection, other than text, that holds at least one item to build nodes from.
        /// </summary>
        internal static bool IsQueryable(this IEnumerable source)
        {
            return source != null && !(source is string) && source.GetEnumerator().MoveNext();
        }

        #endregion
    }
}
