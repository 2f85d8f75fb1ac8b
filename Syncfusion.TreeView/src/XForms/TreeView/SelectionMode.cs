using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the selection mode.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum SelectionMode
    {
        /// <summary>
        /// Specifies that only one node/item can be selected.
        /// </summary>
        Single = 0,

        /// <summary>
        /// Specifies that only one node/item can be selected and the same item can be deselected on clicking the selected item again.
        /// </summary>
        SingleDeselect = 1,

        /// <summary>
        /// Specifies that more than one nodes/items can be selected.
        /// </summary>
        Multiple = 2,

        /// <summary>
        /// Specifies that more than one node/item can be selected and the multiple selection can be done using shift or ctrl key with left mouse click.
        /// </summary>
        Extended = 3,

        /// <summary>
        /// Specifies that the selection can't be done on the items.
        /// </summary>
        None = 4
    }
}
