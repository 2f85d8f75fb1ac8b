/*
 * Describes one node of a client and account tree: its client and parent ids, display colors,
 * icon, names, links to its parent and child nodes, and account id, type and flags. AbleToSelect
 * is computed on each read from ClientType and is false for the root and direct client types
 * defined in GetClientAccount. FillIcon picks the icon name from ClientType, so it needs to run
 * after ClientType is set.
 */
using System.Collections.Generic;
using GarmeNix.Models;
using Xamarin.Essentials;
using GarmeNix.Services.Repository;
using GarmeNix.Views;
using System.Drawing;
using Newtonsoft.Json;
using Color = System.Drawing.Color;

namespace GarmeNix.Models
{
	public partial class TreeNode
	{
		public string ClientID { get; set; }
		public string ClientType { get; set; }
		public string ParentID { get; set; }
		public System.Drawing.Color TextColor { get; set; }
		public System.Drawing.Color BGColor { get; set; }
		public string Icon { get; set; }
		public string ClientName { get; set; }
		public string NameOnly { get; set; }
		public string Username { get; set; }
		public bool AbleToSelect
		{
			get
			{
				// Strings compare by value, so a null or unknown ClientType counts as selectable.
				return this.ClientType != GetClientAccount.RootClient &&
					this.ClientType != GetClientAccount.DirectClient;
			}
		}
		public TreeNode ParentClient { get; set; }
		public List<TreeNode> Children{ get; set; }
		public long AccountID { get; set; }
		public long AccountType { get; set; }
		public bool IsMargin { get; set; }
		public bool DemoAccount { get; set; }
		public bool DontLiquidate { get; set; }
		public bool LockLiquidate { get; set; }

		public void FillIcon()
		{
			switch (ClientType)
			{
				case GetClientAccount.RootClient:
					Icon = "folder";
					break;
				case GetClientAccount.Group:
					Icon = "folder";
					break;
				// Covers a null ClientType too, because a string switch sends null to default.
				default:
					Icon = "fileblank";
					break;
			}
		}
	}
}
