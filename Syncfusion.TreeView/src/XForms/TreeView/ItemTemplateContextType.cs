using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Represents the context of a item template DataTemplate.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum ItemTemplateContextType
    {
        /// <summary>
        /// Specifies that the item template DataTemplate will be applied to the Node.
        /// </summary>
        Node = 0,

        /// <summary>
        /// Specifies that the item template DataTemplate will be applied to the Item.
        /// </summary>
        Item = 1
    }
}
