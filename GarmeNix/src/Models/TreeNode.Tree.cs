using System.Collections.Generic;
using static GarmeNix.Responses.Enums;

namespace GarmeNix.Models
{
    /// <summary>
    /// The account screen's node: a folder, an account or a client, under its parent by ParentFolderId.
    /// </summary>
    public partial class TreeNode
    {
        public int ID { get; set; }
        public int ParentFolderId { get; set; }
        public string Name { get; set; }
        public NodeType Type { get; set; }
        public string ImageName { get; set; }
        public bool IsVisible { get; set; }
        public bool IsExpanded { get; set; }
        public List<TreeNode> Nodes { get; } = new List<TreeNode>();
        public string DateOfBirth { get; set; }
        public string EmailAddress { get; set; }
        public string TelNumber { get; set; }
        public string CellNumber { get; set; }
    }
}
