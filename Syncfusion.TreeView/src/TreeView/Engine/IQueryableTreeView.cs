namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// A tree view bound to a data source; it redraws its items when the checked items change.
    /// </summary>
    public interface IQueryableTreeView : ITreeCollectionView
    {
        /// <summary>
        /// Redraws the shown items.
        /// </summary>
        void RefreshTreeViewItems();
    }
}
