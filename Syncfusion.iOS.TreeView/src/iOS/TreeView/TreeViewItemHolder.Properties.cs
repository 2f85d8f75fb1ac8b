using UIKit;

namespace Syncfusion.iOS.TreeView
{
	/// <summary>
	/// The cell's row view and the tree view that row belongs to.
	/// </summary>
	internal partial class TreeViewItemHolder
	{
		internal UIView ChildView { get; set; }

		internal SolnoDor TreeView
		{
			get { return (ChildView as TreeViewItem)?.ItemInfo?.TreeView; }
		}
	}
}
