/*
 * Looks up the layout's row records by the data they show or by row position, scanning ItemInfo in
 * order.
 */
using System.Linq;

namespace Syncfusion.iOS.TreeView
{
	/// <summary>
	/// The look-ups of the linear layout's rows.
	/// </summary>
	internal partial class LinearLayout
	{
		internal override TreeViewItemInfoBase GetItemInfo(object itemData)
		{
			// Either the node or its content matches, the first match wins, and null comes back
			// when nothing matches.
			return ItemInfo.FirstOrDefault(info => info.Node == itemData || (info.Node != null && info.Node.Content == itemData));
		}

		internal override int GetItemIndex(int rowIndex, out int childcount)
		{
			// A row index out of range gives a child count of 0 and a return of -1.
			var itemInfo = ItemInfo.ElementAtOrDefault(rowIndex);
			childcount = itemInfo != null ? itemInfo.Node.ChildNodes.Count : 0;
			return itemInfo != null ? itemInfo.ItemIndex : -1;
		}
	}
}
