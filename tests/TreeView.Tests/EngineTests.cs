/*
 * Unit tests of the tree engine's collection views, covering both the nested view bound to Folder
 * objects and the unbound view built from TreeViewNode objects. They cover building nodes through
 * a child property, expanding and collapsing, recursive checking, load on demand, and how the view
 * follows changes to its source. Host is the ITreeCollectionView the views report to. Bound
 * creates a nested view in the order the tests rely on. Shown lists only the nodes that can be
 * seen, in display order, as a comma-separated string.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Syncfusion.TreeView.Engine;
using Xunit;

namespace TreeView.Tests
{
    public class EngineTests
    {
        // Test double of the tree view that owns a collection view.
        class Host : ITreeCollectionView
        {
            public ICommand LoadOnDemandCommand { get; set; }
            public CheckBoxMode CheckBoxMode { get; set; }
            /// <summary>
            /// Each Node_CollectionChanged adds an entry made of the parent's content, a plus sign
            /// and the count.
            /// </summary>
            public List<string> Rows = new List<string>();
            /// <summary>
            /// These members do nothing, but they must exist so the engine can call them.
            /// </summary>
            public void RaiseNodeCheckedEvent(TreeViewNode treeViewNode) { }
            public void Node_PropertyChanged(TreeViewNode node, PropertyChangeNotificationSource notificationSource, PropertyChangedEventArgs e) { }
            public void ChildItemsSourceChanged(TreeViewNode node, int oldChildNodesCount, int newChildNodescount, PropertyChangedEventArgs e) { }
            public void Node_CollectionChanged(TreeViewNode parentNode, int count, NotifyCollectionChangedEventArgs e) => Rows.Add(parentNode.Content + "+" + count);
        }

        public class Folder
        {
            public string Name { get; set; }
            public ObservableCollection<Folder> Children { get; set; } = new ObservableCollection<Folder>();
            /// <summary>
            /// Returning Name is what makes Shown print folder names.
            /// </summary>
            public override string ToString() => Name;
        }

        /// <summary>
        /// The children are copied into a new ObservableCollection, so later Add and Remove calls
        /// raise change notifications the view can follow.
        /// </summary>
        static Folder F(string name, params Folder[] children) => new Folder { Name = name, Children = new ObservableCollection<Folder>(children) };

        static TreeNestedCollectionView Bound(ObservableCollection<Folder> source, Host host)
        {
            var view = new TreeNestedCollectionView(source, host);
            // The child property name is set before EnsureInitialized, so the nodes are built by
            // reading Children.
            view.SetChildPropertyCore("Children");
            view.EnsureInitialized();
            return view;
        }

        static string Shown(TreeCollectionView view)
        {
            var names = new List<string>();
            // The enumerator skips children of collapsed nodes. That is why a fresh view shows
            // only the top level, for example "A,B".
            var e = new TreeNodesEnumerator(view.Nodes);
            while (e.MoveNext())
                names.Add(e.Current.Content.ToString());
            return string.Join(",", names);
        }

        static TreeViewNode N(string content, params TreeViewNode[] children)
        {
            var node = new TreeViewNode { Content = content };
            foreach (var child in children)
                node.ChildNodes.Add(child);
            return node;
        }

        [Fact]
        public void NestedSourceBuildsNodesThroughChildProperty()
        {
            var view = Bound(new ObservableCollection<Folder> { F("A", F("A1", F("A11")), F("A2")), F("B") }, new Host());

            Assert.Equal("A,B", Shown(view));
            Assert.True(view.Nodes[0].HasChildNodes);
            Assert.False(view.Nodes[1].HasChildNodes);
            // After ExpandNodes(0), A and its child A1 are both expanded, so A11 shows too.
            view.ExpandNodes(0);
            Assert.Equal("A,A1,A11,A2,B", Shown(view));
            // Levels count from 0 at the top, so A11, a grandchild, is at level 2.
            Assert.Equal(2, view.Nodes[0].ChildNodes[0].ChildNodes[0].Level);
            Assert.Same(view.Nodes[0], view.Nodes[0].ChildNodes[1].ParentNode);
        }

        [Fact]
        public void ExpandAndCollapseChangeShownNodes()
        {
            var nodes = new TreeViewNodeCollection { N("r1", N("c1"), N("c2", N("gc"))), N("r2", N("c3")) };
            var view = new TreeUnboundCollectionView(nodes, new Host());

            // Setting IsExpanded on the node itself updates the view without calling the view.
            nodes[0].IsExpanded = true;
            Assert.Equal("r1,c1,c2,r2", Shown(view));
            // The count covers only c1 and c2. It does not include r1 itself or gc, whose parent
            // is still collapsed.
            Assert.Equal(2, nodes[0].VisibleNodesCount);
            view.ExpandNodes(1);
            Assert.Equal("r1,c1,c2,gc,r2,c3", Shown(view));
            // The collapse reaches descendants too, as the check on c2 just below shows.
            view.CollapseNodes(0);
            Assert.Equal("r1,r2", Shown(view));
            Assert.False(nodes[0].ChildNodes[1].IsExpanded);

            // A node's own changes reach its public PropertyChanged.
            var changed = new List<string>();
            nodes[1].PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            nodes[1].IsExpanded = true;
            nodes[1].IsChecked = true;
            Assert.Contains("IsExpanded", changed);
            Assert.Contains("IsChecked", changed);
        }

        [Fact]
        public void CheckingParentChecksChildrenAndMixedChildrenGiveNull()
        {
            // Checking cascades between parents and children only in Recursive mode.
            var view = Bound(new ObservableCollection<Folder> { F("A", F("A1"), F("A2")) }, new Host { CheckBoxMode = CheckBoxMode.Recursive });
            view.ExpandNodes(0);
            var parent = view.Nodes[0];

            parent.IsChecked = true;
            Assert.All(parent.ChildNodes, c => Assert.True(c.IsChecked));
            parent.ChildNodes[0].IsChecked = false;
            // Null is the mixed state: A1 is unchecked while A2 is still checked.
            Assert.Null(parent.IsChecked);
            parent.ChildNodes[1].IsChecked = false;
            Assert.False(parent.IsChecked);

            // One checked, one mixed and one unchecked child leave the parent mixed.
            view = Bound(new ObservableCollection<Folder> { F("P", F("A"), F("B", F("B1"), F("B2")), F("C")) }, new Host { CheckBoxMode = CheckBoxMode.Recursive });
            view.ExpandNodes(1);
            parent = view.Nodes[0];
            parent.ChildNodes[0].IsChecked = true;
            parent.ChildNodes[1].ChildNodes[0].IsChecked = true;
            // B has B1 checked and B2 unchecked, so B is mixed, and that mixed state carries up to
            // P.
            Assert.Null(parent.ChildNodes[1].IsChecked);
            Assert.Null(parent.IsChecked);

            // Clearing the checked items unchecks every top-level node.
            view = Bound(new ObservableCollection<Folder> { F("A"), F("B") }, new Host());
            view.CheckedItems = new ObservableCollection<object>(view.Nodes.Select(n => n.Content));
            // Setting CheckedItems to a new collection checks the matching nodes. Setting it to
            // null unchecks them all.
            view.CheckedItems = null;
            Assert.All(view.Nodes, n => Assert.False(n.IsChecked));
        }

        class LoadCommand : ICommand
        {
            public event System.EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) => true;
            /// <summary>
            /// The engine passes the expanding node as the parameter. PopulateChildNodes gives it
            /// two children, x and y.
            /// </summary>
            public void Execute(object parameter) => ((TreeViewNode)parameter).PopulateChildNodes(new[] { "x", "y" });
        }

        [Fact]
        public void ExpandingRunsLoadOnDemandCommand()
        {
            var nodes = new TreeViewNodeCollection { N("r1"), N("r2") };
            var view = new TreeUnboundCollectionView(nodes, new Host { LoadOnDemandCommand = new LoadCommand() });
            // r1 claims to have children but has none, so expanding it runs the command. r2 makes
            // no such claim, so expanding it adds no rows.
            nodes[0].HasChildNodes = true;

            nodes[0].IsExpanded = true;
            nodes[1].IsExpanded = true;
            Assert.Equal("r1,x,y,r2", Shown(view));
            // Loaded children sit one level below their root.
            Assert.Equal(1, nodes[0].ChildNodes[1].Level);
        }

        [Fact]
        public void SourceChangesUpdateNodes()
        {
            var a = F("A", F("A1"));
            var b = F("B");
            var source = new ObservableCollection<Folder> { a, b };
            var view = Bound(source, new Host());
            view.Nodes[0].IsExpanded = true;

            // Traced: C goes in at index 1, A gains A2 and loses A1, and B gains B1. B is
            // collapsed, so B1 is hidden, yet B at index 2 now reports children.
            source.Insert(1, F("C"));
            a.Children.Add(F("A2"));
            a.Children.RemoveAt(0);
            b.Children.Add(F("B1"));
            Assert.Equal("A,A2,C,B", Shown(view));
            Assert.True(view.Nodes[2].HasChildNodes);
            // Populating a node keeps its child items watched.
            view.PopulateNodes(view.Nodes[0], a.Children);
            a.Children.Add(F("A3"));
            Assert.Equal("A,A2,A3,C,B", Shown(view));
            source.Remove(a);
            Assert.Equal("C,B", Shown(view));
            // A disposed view no longer follows its source.
            view.Dispose();
            source.Add(F("D"));
            Assert.Empty(view.Nodes);
        }
    }
}
