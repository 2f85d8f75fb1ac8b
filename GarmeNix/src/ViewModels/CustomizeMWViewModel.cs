/*
 * Drives the market-watch customization list. Construction checks every saved symbol and fills
 * Symbols, saved ones first unless the default-all setting applies with nothing saved. The
 * select-all toggle and search replace Symbols' contents in place, while each MWSymbol's
 * HasSelected flag holds the user's choice. OnCallBack commits the checked symbols into
 * MWData.SelectedSymbols, sends them through the page's configuration manager and closes the page.
 */
using MvvmHelpers;
using Syncfusion.DataSource.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    public partial class CustomizeMWViewModel : BaseViewModel
    {
        #region Properties
        /// <summary>
        /// Null whenever pagereference holds any other page type.
        /// </summary>
        public CustomizeMWPage CustomizeMWPage { get => pagereference as CustomizeMWPage; internal set => pagereference = value; }
        private bool refreshlist;

        private string _SelectUnselectText;
        private bool _isListEmpty;
        private string searchText;

        public string SelectUnselectText { get => _SelectUnselectText; set => SetProperty(ref _SelectUnselectText, value); }

        public ObservableRangeCollection<MWSymbol> Symbols { get; } = new ObservableRangeCollection<MWSymbol>();

        public bool IsListEmpty { get => _isListEmpty; set => SetProperty(ref _isListEmpty, value); }

        #endregion

        #region Commands

        public ICommand SelectAllCommand { get; }
        public ICommand SearchCommand { get; }
        #endregion
        #region Constructor
        public CustomizeMWViewModel()
        {
            this.SelectAllCommand = new Command(ExceuteSelectAll);
            this.SearchCommand = new Command<string>(ExecuteSearch);

            foreach (var item in MWData.SavedSymbols)
            {
                item.HasSelected = true;
            }

            // IsDefaultAll is compared as the string "true". With nothing saved, every symbol is
            // checked and shown, and SavedSymbols, empty here, is copied to SelectedSymbols and
            // cleared.
            if (MWData.IsDefaultAll == "true" && !MWData.SavedSymbols.Any())
            {
                foreach (var item in MWData.Symbols)
                {
                    item.HasSelected = true;
                }

                this.Symbols.AddRange(MWData.Symbols);
                SelectUnselectText = "Select All";
                MWData.SelectedSymbols.AddRange(MWData.SavedSymbols);
                MWData.SavedSymbols.Clear();
            }
            else
            {
                // Example: Symbols {A, B, C} with SavedSymbols {B} give selectedList {A, C}, the
                // label "Select All" and the display order B, A, C.
                var selectedList = this.MWData.Symbols.Except(this.MWData.SavedSymbols).ToList();
                SelectUnselectText = selectedList.Count == 0 ? "Unselect All" : "Select All";
                this.Symbols.AddRange(this.MWData.SavedSymbols.Concat(selectedList));
            }


            IsListEmpty = MWData.Symbols.Count == 0 ? true : false;
            MWData.TemporaryStorage.Clear();
            MWData.needToBlink.Clear();
            refreshlist = true;
        }

        #endregion

        #region Commands
        /// <summary>
        /// Only symbols in neither SelectedSymbols nor SavedSymbols have their flag changed.
        /// Selecting shows every symbol; unselecting narrows the view to the selected and saved
        /// ones, concatenated, so a symbol in both lists appears twice.
        /// </summary>
        private void ExceuteSelectAll()
        {
            var listAdded = MWData.SelectedSymbols.Concat(MWData.SavedSymbols).ToList();
            var temp = this.MWData.Symbols.Except(listAdded).ToList();
            if (SelectUnselectText == "Select All")
            {
                foreach (var item in temp)
                {
                    item.HasSelected = true;
                }
                this.Symbols.Clear();
                this.Symbols.AddRange(this.MWData.Symbols);
                SelectUnselectText = "Unselect All";
            }
            else
            {
                foreach (var item in temp)
                {
                    item.HasSelected = false;

                }
                this.Symbols.Clear();
                this.Symbols.AddRange(listAdded);
                SelectUnselectText = "Select All";
            }
        }

        /// <summary>
        /// Builds a "Key (selected / total)" label, e.g. key Forex with three items, two checked,
        /// gives "Forex (2 / 3)"; group.Items must be a List&lt;MWSymbol&gt; for the cast to
        /// succeed.
        /// </summary>
        private void RefreshGroupHeader(GroupResult group)
        {
            var items = group.Items as List<MWSymbol>;
            var total = items.Count;
            var selectTotal = items.Where(i => i.HasSelected == true).Count();

            string txt = null;
            if (group.Key != null)
            {
                txt = group.Key.ToString() + " (" + selectTotal + " / " + total + ")";
            }
        }
        private void ExecuteSearch(string query) {
            // Emptiness is tested before Trim, so a whitespace-only query trims to an empty
            // string, which Contains matches, listing every unselected symbol.
            if (!String.IsNullOrEmpty(query))
            {
                query = query.Trim();
                IsListEmpty = false;
                // Only UnselectedSymbols are searched, comparing lowercased names with the
                // lowercased query.
                var filteredList = this.MWData.UnselectedSymbols.Where(x => x.Name.ToLower().Contains(query.ToLower())).ToList();
                this.Symbols.Clear();
                this.Symbols.AddRange(filteredList);
                SelectUnselectText = "Select All";
                if (filteredList.Count < 1)
                {
                    IsListEmpty = true;
                }
            }
            else
            {
                var selectedList = this.MWData.Symbols.Except(this.MWData.SavedSymbols).ToList();
                SelectUnselectText = selectedList.Count == 0 ? "Unselect All" : "Select All";
                this.Symbols.Clear();
                this.Symbols.AddRange(this.MWData.SavedSymbols.Concat(selectedList));
            }
        }

        #endregion
        public override void OnCallBack()
        {
            if (pagereference is CustomizeMWPage page)
            {
                // SelectedSymbols is rebuilt from the symbols currently displayed, so after a
                // search only the filtered ones can be kept. Both conditions reduce to HasSelected
                // being false, so every unchecked symbol is dropped whether saved or not.
                MWData.SelectedSymbols.Clear();
                foreach (var symbol in this.Symbols)
                {
                    if ((MWData.SavedSymbols.Contains(symbol) && symbol.HasSelected == false) ||
                        (!MWData.SavedSymbols.Contains(symbol) && symbol.HasSelected == false))
                    {
                        continue;
                    }
                    MWData.SelectedSymbols.Add(symbol);
                }
                page.ConfigurationManager.SetRequestForMarketWatch(this.MWData);
                page.OnBackButtonPressed();
            }
        }
    }
}
