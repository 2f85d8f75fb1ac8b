using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TreeView
{
    /// <summary>
    /// Defines which nodes are expanded when the tree view is loaded.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum AutoExpandMode
    {
        None = 0,
        RootNodesExpanded = 1,
        AllNodesExpanded = 2
    }

    /// <summary>
    /// Defines which changes of the bound items the nodes follow.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum NotificationSubscriptionMode
    {
        None = 0,
        CollectionChange = 1,
        PropertyChange = 2
    }

    /// <summary>
    /// Defines whether the expander is shown.
    /// </summary>
    [Preserve(AllMembers = true)]
    public enum ExpanderDisplayMode
    {
        Visible = 0,
        Hidden = 1
    }
}
