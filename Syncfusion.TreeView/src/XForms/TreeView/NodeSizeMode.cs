namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the node size mode of the TreeView.
    /// </summary>
    public enum NodeSizeMode
    {
        /// <summary>
        /// No size will be changed.
        /// </summary>
        None,
        /// <summary>
        /// Varies the size based on the content of the node.
        /// </summary>
        Dynamic

    }
}
