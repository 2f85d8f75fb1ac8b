/*
 * Builds the node list for a tree of folders, accounts and clients, and filters it by search text.
 * OnCallBack calls LoadTree, which rebuilds _source from the folder list and the deserialized
 * accounts JSON. LoadTree then hangs client nodes in account nodes' Nodes lists, sorts by name,
 * publishes the visible nodes through Source and keeps a flat copy in _allNodes. SearchExecute,
 * bound to SearchCommand, works only on _allNodes: it hides everything, reshows matching accounts
 * with their folder ancestors and writes the result to SearchList. LoadAccountClients adds clients
 * for one account to nodes already in _source, so it finds nothing until LoadTree has filled
 * _source. Several steps read and write shared CacheStore state such as SelectedAccount and the
 * account filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GarmeNix.Models;
using GarmeNix.Services;
using GarmeNix.Views;
using Xamarin.Forms;
using GarmeNix.Helpers;
using GarmeNix.Responses;
using static GarmeNix.Responses.Enums;
using VertexAPI.Connector;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Newtonsoft.Json;

namespace GarmeNix.ViewModels
{
    public partial class TreeViewModel : BaseViewModel
    {
        public ICommand SearchCommand { get; }
        /// <summary>
        /// SearchList, DisplaySource, AllNodes and IsListEmpty are write-only: their setters just
        /// store into the backing fields and raise no change notification of their own.
        /// </summary>
        public List<TreeNode> SearchList { set { _searchList = value; } }
        /// <summary>
        /// Source shares its backing list with _source, so assigning Source replaces _source, and
        /// anything done to Source later, such as Clear in LoadAccountClients, changes _source too.
        /// </summary>
        public List<TreeNode> Source { get => _source; set { _source = value; } }
        public List<TreeNode> DisplaySource { set { _displaySource = value; } }
        public List<TreeNode> AllNodes { set { _allNodes = value; } }
        public bool IsListEmpty { set { _isListEmpty = value; } }

        private readonly ICommand _refreshCommand;
        List<TreeNode> _searchList = new List<TreeNode>();
        List<TreeNode> _source = new List<TreeNode>();
        List<TreeNode> _displaySource = new List<TreeNode>();
        List<TreeNode> _allNodes = new List<TreeNode>();
        private bool _isListEmpty;

        public TreeViewModel()
        {
            SearchCommand = new Command<string>(SearchExecute);
            // FillList runs here while _source is still the empty initial list, so Source starts
            // empty until OnCallBack loads the tree.
            FillList();

        }

        void SearchExecute(string SearchText)
        {
            try
            {
                // Null or empty text resets the search: every flattened node becomes visible again
                // and SearchList points at the same list as Source.
                if (string.IsNullOrEmpty(SearchText))
                {
                    _allNodes.ForEach(accItem => accItem.IsVisible = true);
                    SearchList = Source;
                }
                else
                {
                    // Everything is hidden first so that only matches and the ancestors reached
                    // below end up visible.
                    if (_allNodes.Count > 0)
                    {
                        _allNodes.ForEach(accItem =>
                        {
                            accItem.IsVisible = false;
                        });
                    }

                    // Matching is a case-insensitive substring test done by upper-casing both
                    // sides, and only account nodes can match; other nodes become visible only as
                    // ancestors of a match. For example, text "ab" matches a node named
                    // "crab(12)".
                    var displayNodes = _allNodes.Where(p => p.Name.ToUpper()
                        .Contains(SearchText.ToUpper())).Where(p => p.Type == NodeType.Account);
                    // With no match, SearchList becomes null rather than an empty list, so readers
                    // of it must handle null.
                    if (displayNodes.Any())
                    {
                        foreach (var item in displayNodes)
                        {
                            item.IsVisible = true;
                            item.IsExpanded = true;
                            // getParentNode
                            var Parent = _allNodes.Where(x => x.Type == NodeType.Folder && item.ParentFolderId == x.ID).ToList(); // 1st level
                            if (Parent.Count > 0)
                            {
                                Parent.ForEach(AccItem =>
                                {
                                    AccItem.IsVisible = true;
                                    AccItem.IsExpanded = true;

                                    // getParentNode 2nd level
                                    while (AccItem.ParentFolderId != 0)
                                    {
                                        var parentFound = _allNodes.FirstOrDefault(cr => AccItem.ParentFolderId == cr.ID);
                                        if (parentFound != null)
                                        {
                                            parentFound.IsExpanded = true;
                                            parentFound.IsVisible = true;
                                            AccItem = parentFound;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                });
                            }
                        }
                        // The result is every node still visible, sorted by name, so matches and
                        // their ancestors come out as one flat list.
                        SearchList = _allNodes.Where(i => i.IsVisible == true).OrderBy(x => x.Name).ToList();
                    }

                    else
                    {
                        SearchList = null;

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the search with no report, leaving SearchList and the
                // visibility flags as far as they had got.
                return;
            }

        }

        /// <summary>
        /// Appends the given nodes to whatever _allNodes already holds, in order; children in each
        /// node's Nodes list are not added.
        /// </summary>
        void ConvertIntoSimpleList(List<TreeNode> list)
        {
            foreach (var item in list)
            {
                _allNodes.Add(item);
            }
        }
        
        void FillList()
        {
            // Because the Source setter writes _source, this replaces _source itself with its
            // visible, name-sorted subset.
            Source = _source.Where(cr => cr.IsVisible == true).OrderBy(x => x.Name).ToList();
        }

        public TreePage TreePage { get; internal set; }

        public override void OnCallBack()
        {
            // Rebuilds the whole tree from the JSON in Account.AccountsJson.
            LoadTree(Account.AccountsJson);
        }

        private void LoadTree(string query)
        {
            try
            {
                // A new list drops every node from a previous load, including client children
                // attached earlier.
                _source = new List<Models.TreeNode>();

                Models.TreeNode TreeNode = null;

                List<Responses.KeyPair> folders = Account.GetFolders();

                foreach (var item in folders)
                {
                    TreeNode = new Models.TreeNode();
                    TreeNode.ImageName = "Folder.png";
                    TreeNode.Name = item.Value;
                    TreeNode.ID = item.ID;
                    TreeNode.IsExpanded = false;
                    TreeNode.IsVisible = true;
                    // Folders start visible and collapsed; item.Parent becomes ParentFolderId, the
                    // link SearchExecute climbs.
                    TreeNode.ParentFolderId = item.Parent;
                    TreeNode.Type = NodeType.Folder;
                    _source.Add(TreeNode);
                }

                // Invalid JSON throws here, and the empty catch at the end then leaves _source,
                // which Source also returns, holding just the unsorted folder nodes.
                ObservableCollection<Responses.Account> accouts = JsonConvert.DeserializeObject<ObservableCollection<Responses.Account>>(query);

                // In this mode only accounts whose User.SecurityGroup.trumped is true are kept,
                // and the first kept account becomes SelectedAccount, or null if none is kept.
                if (CacheStore.IsMyAccountsOnly.Equals(true))
                {
                    List<Responses.Account> accountsList = new List<Responses.Account>();
                    foreach (var item in accouts)
                    {
                        if (item.User.SecurityGroup.trumped == true)
                        {
                            accountsList.Add(item);
                        }
                    }
                    CacheStore.SelectedAccount = accountsList.FirstOrDefault();
                    foreach (var item in accountsList)
                    {
                        TreeNode = new Models.TreeNode();
                        TreeNode.ImageName = "" + item.ID + "";
                        // ImageName is the account ID as text, and names take the form
                        // CompanyName(AccountNo): company X with number 1001 shows as X(1001).
                        TreeNode.Name = item.CompanyName + "(" + item.AccountNo + ")";
                        TreeNode.ID = item.ID;
                        TreeNode.IsExpanded = false;
                        TreeNode.IsVisible = true;
                        TreeNode.ParentFolderId = item.FolderID;
                        TreeNode.Type = NodeType.Account;
                        _source.Add(TreeNode);
                    }
                }
                else if (CacheStore.IsAccountFilter.Equals(true))
                {
                    // This is reached only when IsMyAccountsOnly is false, so with both flags set
                    // the filter is neither applied nor cleared. Otherwise the filter is one-shot:
                    // only accounts whose AccountID equals AccountFilter.AccountID are kept, and
                    // both filter values are cleared below, so the next load shows accounts
                    // normally.
                    var SelectedAccounts = accouts.Where(ct => ct.AccountID == CacheStore.AccountFilter.AccountID).ToList();
                    CacheStore.SelectedAccount = SelectedAccounts.FirstOrDefault();
                    foreach (var item in SelectedAccounts)
                    {
                        TreeNode = new Models.TreeNode();
                        TreeNode.ImageName = "" + item.ID + "";
                        TreeNode.Name = item.CompanyName + "(" + item.AccountNo + ")";
                        TreeNode.ID = item.ID;
                        TreeNode.IsExpanded = false;
                        TreeNode.IsVisible = true;
                        TreeNode.ParentFolderId = item.FolderID;
                        TreeNode.Type = NodeType.Account;
                        _source.Add(TreeNode);
                    }

                    CacheStore.IsAccountFilter = false;
                    CacheStore.AccountFilter = null;
                }
                else
                {
                    // In the default mode every deserialized account is added, and the first
                    // becomes SelectedAccount.
                    CacheStore.SelectedAccount = accouts.FirstOrDefault();
                    foreach (var item in accouts)
                    {
                        TreeNode = new Models.TreeNode();
                        TreeNode.ImageName = "" + item.ID + "";
                        TreeNode.Name = item.CompanyName + "(" + item.AccountNo + ")";
                        TreeNode.ID = item.ID;
                        TreeNode.IsExpanded = false;
                        TreeNode.IsVisible = true;
                        TreeNode.ParentFolderId = item.FolderID;
                        TreeNode.Type = NodeType.Account;
                        _source.Add(TreeNode);
                    }
                }

                if (AccountCategory != 0)
                {
                    // AccountCategory is 1-based into AccountCategoryListStrings, so 1 maps to
                    // element 0. Folder names are lower-cased before the compare, so the list
                    // entries must be lower case. If no folder matches, FirstOrDefault returns
                    // null, CategoryId is null and no folder is opened.
                    var CategoryId = _source.FirstOrDefault(cr => (cr.Type == NodeType.Folder && cr.Name.ToLower() == CategoryReference.AccountCategoryListStrings()[AccountCategory - 1]) == true)?.ID;
                    // Opens the category folder and three levels beneath it by ParentFolderId: the
                    // folder and its direct children are expanded, while grandchildren and
                    // great-grandchildren are only made visible. Deeper descendants are left as
                    // they were.
                    foreach (var item in _source.Where(cr => cr.ID == CategoryId))
                    {
                        item.IsVisible = true;
                        item.IsExpanded = true;
                        foreach (var item2 in _source.Where(cr => cr.ParentFolderId == CategoryId))
                        {
                            item2.IsVisible = true;
                            item2.IsExpanded = true;
                            foreach (var item3 in _source.Where(cr => cr.ParentFolderId == item2.ID))
                            {
                                item3.IsVisible = true;
                                item3.IsExpanded = false;
                                foreach (var item4 in _source.Where(cr => cr.ParentFolderId == item3.ID))
                                {
                                    item4.IsVisible = true;
                                    item4.IsExpanded = false;
                                }
                            }
                        }
                    }
                }

                // With no SelectedAccount every node in _source is visited; otherwise only account
                // nodes in SelectedAccount's folder are. Clients go into the matching account
                // node's Nodes list, not into _source, and for folder entries the item.Type check
                // below finds nothing to attach to.
                foreach (var item in CacheStore.SelectedAccount == null ? _source : (_source.Where(cr => cr.ParentFolderId == CacheStore.SelectedAccount.FolderID && cr.Type == NodeType.Account)))
                {
                    var AllClients = CacheStore.AccountClients.Where(cr => cr.AccountID == item.ID).ToList();
                    foreach (var item2 in AllClients)
                    {
                        TreeNode = new Models.TreeNode();
                        TreeNode.ImageName = "Client.png";
                        // Client names carry the client ID: FullName F with ID 42 gives F(42).
                        TreeNode.Name = item2.FullName + "(" + item2.ID + ")";
                        TreeNode.ID = item2.ID;
                        TreeNode.DateOfBirth = item2.DateOfBirth;
                        TreeNode.EmailAddress = item2.EmailAddress;
                        TreeNode.TelNumber = item2.TelNumber;
                        TreeNode.CellNumber = item2.CellNumber;
                        TreeNode.IsExpanded = false;
                        TreeNode.IsVisible = true;
                        TreeNode.ParentFolderId = item.ID;
                        TreeNode.Type = NodeType.Client;
                        var filteredList = _source.Where(cr => cr.ID == item.ID && cr.Type == NodeType.Account && item.Type == NodeType.Account).ToList();

                        if (filteredList.Count() > 0)
                        {
                            var filteredNode = filteredList.First();
                            filteredNode.Nodes.Add(TreeNode);
                        }
                    }
                    // For each Client-type entry sitting directly in _source under this account, a
                    // hidden copy of the account node is added to that client's Nodes.
                    foreach (var item2 in _source.Where(cr => cr.ParentFolderId == item.ID && cr.Type == NodeType.Client))
                    {
                        foreach (var item3 in _source.Where(cr => cr.Type == NodeType.Account && cr.ID == item.ID))
                        {
                            TreeNode = new Models.TreeNode();
                            TreeNode.ImageName = "" + item3.ID + "";
                            TreeNode.Name = item3.Name;
                            TreeNode.ID = item3.ID;
                            TreeNode.IsExpanded = false;
                            TreeNode.IsVisible = false;
                            TreeNode.ParentFolderId = item2.ID;
                            TreeNode.Type = NodeType.Account;

                            var filteredList = _source.Where(cr => cr.ID == item2.ID).ToList();

                            if (filteredList.Count() > 0)
                            {
                                var filteredNode = filteredList.First();
                                filteredNode.Nodes.Add(TreeNode);
                            }
                        }
                    }

                }

                // Sorting builds a new list over the same node objects, so the Nodes children
                // added above stay attached.
                _source = _source.OrderBy(x => x.Name).ToList();

                // A fresh list keeps nodes from a previous load out of the search set.
                _allNodes = new List<TreeNode>();
                ConvertIntoSimpleList(_source);

                // objects captures the visible nodes before FillList, and _allNodes is then
                // narrowed to it, so searches cover only nodes visible at load time and never the
                // children held in Nodes.
                List<TreeNode> objects = _allNodes.Where(i => i.IsVisible == true).ToList();

                // FillList replaces _source with its visible, name-sorted subset and publishes it
                // as Source.
                FillList();

                _allNodes = objects;
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Makes ClientItem the SelectedAccount and adds client children to the _source account
        /// node matching its ID and FolderID. Parent is a scratch node holding those two values and
        /// is never added to the tree.
        /// </summary>
        private void LoadAccountClients(Responses.Account ClientItem)
        {
            try
            {
                CacheStore.SelectedAccount = ClientItem;
                TreeNode Parent = null;
                Parent = new TreeNode();
                Parent.ID = CacheStore.SelectedAccount.ID;
                Parent.ParentFolderId = CacheStore.SelectedAccount.FolderID;
                Parent.IsExpanded = true;

                var flatObjects = _source.Where(cr => (cr.ParentFolderId == Parent.ParentFolderId
                    && cr.Type == NodeType.Account && cr.ID == Parent.ID) == true).OrderBy(cr => cr.Name).ToList();
                flatObjects.ForEach(AccItem =>
                {
                    var AllClients = CacheStore.AccountClients.Where(cr => cr.AccountID == AccItem.ID).ToList();

                    foreach (var item2 in AllClients)
                    {
                        TreeNode PClient = new TreeNode();
                        PClient.ImageName = "Client.png";
                        // Unlike LoadTree, client names here are FullName alone, without the ID
                        // suffix.
                        PClient.Name = item2.FullName;
                        PClient.ID = item2.ID;
                        PClient.DateOfBirth = item2.DateOfBirth;
                        PClient.EmailAddress = item2.EmailAddress;
                        PClient.TelNumber = item2.TelNumber;
                        PClient.CellNumber = item2.CellNumber;
                        PClient.IsExpanded = false;
                        PClient.IsVisible = true;
                        PClient.ParentFolderId = Parent.ID;
                        PClient.Type = NodeType.Client;
                        // The client goes under the first _source node with the account's ID,
                        // whatever that node's type.
                        var filteredList = _source.Where(cr => cr.ID == AccItem.ID).ToList();
                        if (filteredList.Count() > 0)
                        {
                            var filteredNode = filteredList.First();
                            filteredNode.Nodes.Add(PClient);
                        }
                        // Each top-level _source entry with the client's ID that has no children
                        // yet gets one VertClient.png child named from
                        // VertConnect.Account.Codename, two spaces and the ID in brackets. The
                        // empty-Nodes check keeps repeated calls from adding more than one.
                        var filteredList2 = _source.Where(cr => cr.ID == PClient.ID).ToList();

                        filteredList2.ForEach(ClientNode =>
                        {
                            if (ClientNode.Nodes.Count == 0)
                            {
                                TreeNode VertNode = new TreeNode();
                                VertNode.ImageName = "VertClient.png";
                                VertNode.Name = VertConnect.Account.Codename + "  (" + ClientNode.ID + ")";
                                VertNode.ID = item2.ID;
                                VertNode.DateOfBirth = item2.DateOfBirth;
                                VertNode.EmailAddress = item2.EmailAddress;
                                VertNode.TelNumber = item2.TelNumber;
                                VertNode.CellNumber = item2.CellNumber;
                                VertNode.IsExpanded = false;
                                VertNode.IsVisible = true;
                                VertNode.ParentFolderId = AccItem.ID;
                                VertNode.Type = NodeType.Account;
                                ClientNode.Nodes.Add(VertNode);

                            }
                        });

                    }
                    // More than one client gives ClientAccounts.png; one or none gives
                    // ClientAccount.png.
                    AccItem.ImageName = AllClients.Count > 1 ? "ClientAccounts.png" : "ClientAccount.png";
                });

                _source = _source.OrderBy(x => x.Name).ToList();
                // ConvertIntoSimpleList appends to the current _allNodes, and Source then takes
                // its visible entries in that list's order, with no further sort.
                ConvertIntoSimpleList(_source);

                Source = _allNodes.Where(cr => cr.IsVisible == true).ToList();

            }
            catch (Exception ex)
            {
                AnalyticsHelper.ReportErrorAsync("TreeViewModel",
                   ex.Message,
                    ex.StackTrace);
                // On failure the error is reported, and Source, the same list as _source, is
                // emptied and left with one placeholder node named "No Data".
                Source.Clear();
                Source.Add(new GarmeNix.Models.TreeNode() { Name = "No Data" });
                return;
            }
        }
    }
}
