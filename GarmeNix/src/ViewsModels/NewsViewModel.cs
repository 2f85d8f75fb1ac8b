/*
 * Fills the bound News collection either from a date range in OnCallBack or from a search query,
 * and sets IsListEmpty after each fill. Tapping an item pushes its details page.
 */
using CSharp.OperationResult;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using GarmeNix.Responses;
using System.Windows.Input;
using VFXConnections;
using System.Runtime.CompilerServices;
using GarmeNix.Helpers;
using GarmeNix.Views;
using Newtonsoft.Json;
using GarmeNix.Connections;
using GarmeNix.ViewModels;
using Syncfusion.ListView.XForms;

namespace GarmeNix.ViewsModels
{
    public partial class NewsViewModel : BaseViewModel
    {
        private bool _isListEmpty;
        public bool IsListEmpty
        {
            set
            {
                _isListEmpty = value;
                OnPropertyChanged();
            }
        }
        private ICommand _NewsSearchCommand;
        private ICommand _TapCommand;
        private string searchText;

        public ObservableCollection<News> News { get; }

        /// <summary>
        /// Opens the item's details page in the flyout's detail.
        /// </summary>
        private async void NavigateToNews(News news)
        {
            await App.NavigatePage.PushAsync(new NewsDetailsPage(news));
        }

        public NewsPage NewsPage { get; internal set; }
        public ICommand NewsSearchCommand { get; private set; }

        public ICommand TapCommand { get; private set; }

        public NewsViewModel()
        {
            NewsSearchCommand = new Command<string>(ExecuteNewsSearch);
            TapCommand = new Command<Syncfusion.ListView.XForms.ItemTappedEventArgs>(FirstImageTapped);
            News = new ObservableCollection<News>();
            CallBackMethod();
        }

        private void ExecuteNewsSearch(string query)
        {
            // Replaces the whole list with whatever NewsSearch returns, so an empty result sets
            // IsListEmpty to true.
            var result = _newsService.NewsSearch(query);
            News.Clear();
            foreach (var item in result)
                News.Add(item);
            IsBusy = false;
            IsListEmpty = News.Count == 0;
            OnPropertyChanged(nameof(News));
            OnPropertyChanged(nameof(IsListEmpty));
        }

        public override void OnCallBack()
        {
            // Demo sessions load news from two months back and other sessions from eight months
            // back; both ranges end one day after now.
            var result = _newsService.GetNews(DateTime.Now.AddMonths(IsDemo ? (-2) : (-8)), DateTime.Now.AddDays(1));
            News.Clear();
            foreach (var item in result)
                News.Add(item);
            IsBusy = false;
            IsListEmpty = News.Count == 0;
        }

        private void FirstImageTapped(Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // ItemData is cast to News, so a tapped item of any other type throws
            // InvalidCastException.
            NavigateToNews((News)e.ItemData);
        }
    }
}
