/*
 * Builds a small folder tree, shows it through the tree view, and prints its rows, then taps the
 * top row and prints the rows again so the two listings can be compared. Each folder's sub-folders
 * come from its Children property and its row label from its Name property. Row taps and node
 * expansions are echoed to the console.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using FormsTreeView = Syncfusion.XForms.TreeView.SolnoDor;

namespace TreeViewExample
{
    public class Folder
    {
        public string Name { get; set; }
        public ObservableCollection<Folder> Children { get; set; } = new ObservableCollection<Folder>();
    }

    static class Program
    {
        /// <summary>
        /// Copies the given folders into a fresh collection, so a folder built with no arguments,
        /// such as "Pictures", gets an empty one.
        /// </summary>
        static Folder F(string name, params Folder[] children) => new Folder { Name = name, Children = new ObservableCollection<Folder>(children) };

        static void Main()
        {
            var treeView = new FormsTreeView
            {
                ChildPropertyName = "Children",
                ItemsSource = new ObservableCollection<Folder> { F("Documents", F("Reports", F("2026.pdf")), F("Notes.txt")), F("Music", F("Song.mp3")), F("Pictures") },
                ItemTemplate = new DataTemplate(() =>
                {
                    var label = new Label();
                    label.SetBinding(Label.TextProperty, "Name");
                    return label;
                }),
            };
            treeView.ItemTapped += (s, e) => Console.WriteLine($"ItemTapped: {(e.Node.Content as Folder).Name}");
            treeView.NodeExpanded += (s, e) => Console.WriteLine($"NodeExpanded: {(e.Node.Content as Folder).Name}");

            var host = new TreeViewHost(treeView, 375, 667);
            host.Print();
            Console.WriteLine("tap Documents");
            host.Tap(host.Rows[0]);
            host.Print();
        }
    }
}
