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
	/// <summary>
	/// Node of the client account tree; FillIcon must run after ClientType is set, or the icon
	/// falls to the default.
	/// </summary>
	public partial class TreeNode
	{
		public string ClientID { private get; set; }
		public string ClientType { private get; set; }
		public string ParentID { private get; set; }
		public System.Drawing.Color TextColor { private get; set; }
		public System.Drawing.Color BGColor { private get; set; }
		public string Icon { private get; set; }
		public string ClientName { private get; set; }
		public string NameOnly { private get; set; }
		public string Username { private get; set; }
		/// <summary>
		/// Root and direct-client nodes are containers, so they can never be picked; every other
		/// type can.
		/// </summary>
		public bool AbleToSelect
		{
			get
			{
				return this.ClientType != GetClientAccount.RootClient &&
					this.ClientType != GetClientAccount.DirectClient;
			}
		}
		public TreeNode ParentClient { private get; set; }
		public List<TreeNode> Children{ private get; set; }
		public long AccountID { private get; set; }
		public long AccountType { private get; set; }
		public bool IsMargin { private get; set; }
		public bool DemoAccount { private get; set; }
		public bool DontLiquidate { private get; set; }
		public bool LockLiquidate { private get; set; }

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
				default:
					Icon = "fileblank";
					break;
			}
		}
	}
}
