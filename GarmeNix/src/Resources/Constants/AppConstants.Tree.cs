using Syncfusion.TreeView.Engine;

namespace GarmeNix.Resources.Constants
{
    public static partial class AppConstants
    {
        /// <summary>The preference key of the account tree's last tab.</summary>
        public const string TreeSelectedTab = "TreeSelectedTab";

        /// <summary>The tree node last picked whose details the tabs show.</summary>
        public static TreeViewNode SelectedNode { get; set; }
    }
}
