namespace Syncfusion.TreeView.Engine
{
    /// <summary>
    /// How checking a node affects the other nodes.
    /// </summary>
    public enum CheckBoxMode
    {
        /// <summary>
        /// Each node is checked on its own.
        /// </summary>
        Individual,

        /// <summary>
        /// Checking a node checks its children, and a parent shows its children's state.
        /// </summary>
        Recursive
    }
}
