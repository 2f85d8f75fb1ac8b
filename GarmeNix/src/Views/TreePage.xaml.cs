/*
 * Restores the last selected account tab of a tree view when the page appears. It looks up the
 * matching named node and routes it through AccountDetailTapped into treeView_ItemTapped, the same
 * path a tap takes. That path records a node in the static AppConstants.SelectedNode and publishes
 * the chosen tab to TreeViewModel through SelectedItemTapped and a pulse of IsTapped.
 */
using System;
using System.Linq;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using GarmeNix.Resources.Constants;
using Xamarin.Essentials;
using Xamarin.Forms;
using Syncfusion.TreeView.Engine;
using Syncfusion.XForms.TreeView;
using Xamarin.Forms.Xaml;
using ItemTappedEventArgs = Syncfusion.XForms.TreeView.ItemTappedEventArgs;

namespace GarmeNix.Views
{
    public partial class TreePage : ContentPage
    {
        #region Constructor

        public TreePage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Reads the stored tab, defaulting to 2 when the key is absent. Any value no case
            // matches, including the -1 written by AccountDetailTapped, falls to the AccountDetail
            // node.
            switch(Preferences.Get(AppConstants.TreeSelectedTab, 2))
            {
                case (int)TreePageSelection.AgGridBalanceTab:
                    AccountDetailTapped(treeView.FindByName("AgGridBalance"), default(EventArgs));
                    break;
                case (int)TreePageSelection.AgGridEquityTab:
                    AccountDetailTapped(treeView.FindByName("AgGridEquity"), default(EventArgs));
                    break;
                case (int)TreePageSelection.AgGridMarginTab:
                    AccountDetailTapped(treeView.FindByName("AgGridMargin"), default(EventArgs));
                    break;
                case (int)TreePageSelection.AgGridFreeMarginTab:
                    AccountDetailTapped(treeView.FindByName("AgGridFreeMargin"), default(EventArgs));
                    break;
                case (int)TreePageSelection.AgGridMarginLevelTab:
                    AccountDetailTapped(treeView.FindByName("AgGridMarginLevel"), default(EventArgs));
                    break;
                case (int)TreePageSelection.AgGridFloatingPLTab:
                    AccountDetailTapped(treeView.FindByName("AgGridFloatingPL"), default(EventArgs));
                    break;
                case (int)TreePageSelection.ChartAccountGraphTab:
                    AccountDetailTapped(treeView.FindByName("ChartAccountGraph"), default(EventArgs));
                    break;
                default:
                   AccountDetailTapped(treeView.FindByName("AccountDetail"), default(EventArgs));
                    break;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clears the tapped item so the view model holds no selection after the page leaves.
            if (BindingContext != null && BindingContext is TreeViewModel model)
                model.SelectedItemTapped = null;
        }
        #endregion
        /// <summary>
        /// The setter accepts a value without storing or using it.
        /// </summary>
        public string SearchText
        {
            set
            {
            }
        }
        private void AccountDetailTapped(object sender, EventArgs e)
        {
            // Resets the stored tab to -1, so the next OnAppearing opens AccountDetail unless the
            // preference is set again elsewhere.
            Preferences.Set(AppConstants.TreeSelectedTab, -1);
            // FindByName returns object; when the name is missing or the node's Content is not a
            // CellView, the selection is left unchanged.
            if (sender is TreeViewNode { Content: CellView cellView })
            {
                this.treeView.SelectedItem = sender;
                // Records the node only when the cell has a StackLayout child and its last child
                // is a collapsed expander; otherwise the shared node is cleared.
                if (cellView.Children.FirstOrDefault(x => x is StackLayout) is StackLayout && cellView.Children.Last() is TreeViewNodeExpander treeViewNodeExpander && treeViewNodeExpander.IsExpanded == false)
                    AppConstants.SelectedNode = sender as TreeViewNode;
                else
                    AppConstants.SelectedNode = null;
            }
                

            // Passes null event args, so e?.Node is null and treeView_ItemTapped takes its second
            // branch, selecting AccountDetail whichever node was restored.
            treeView_ItemTapped(sender, default(ItemTappedEventArgs));
        }

        private void treeView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e?.Node?.Content is CellView cell && BindingContext is TreeViewModel vm)
            {
                // Unlike AccountDetailTapped, this branch records the node when its expander is
                // expanded.
                if (cell.Children.LastOrDefault() is TreeViewNodeExpander treeViewNodeExpander && treeViewNodeExpander.IsExpanded == true)
                    AppConstants.SelectedNode = e.Node as TreeViewNode;
                else
                    AppConstants.SelectedNode = null;

                vm.SelectedItemTapped = cell.TabItem;
                // Setting false and then true gives any observer of IsTapped a transition to true,
                // even when it was already true.
                vm.IsTapped = false;
                vm.IsTapped = true;
            }
            else if (sender is TreeViewNode templateView && templateView.Content is CellView)
            {
                if (BindingContext is TreeViewModel treeModelView)
                {
                    treeModelView.SelectedItemTapped = TreePageSelection.AccountDetail;
                    treeModelView.IsTapped = false;
                    treeModelView.IsTapped = true;
                }
            }
        }
    }
}
