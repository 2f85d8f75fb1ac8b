/*
 * A Xamarin.Forms page that rearranges its grid by width and hands tapped cards to its view model.
 * Each size allocation moves AnalyticsFrame and FullView to different rows and columns. A tap
 * reads the frame's AutomationId as an index into AnalyticsList and passes that item to
 * OnTransactionSummaryPressed on the main thread. The tap also sets the static hasCardBeenTapped
 * flag, which a chart selection change clears.
 */
using System;
using Syncfusion.SfChart.XForms;
using Syncfusion.DataSource.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Specialized;
using GarmeNix.ViewModels;
using GarmeNix.Models.ServerResponses;
using static System.Net.Mime.MediaTypeNames;
using System.Diagnostics;
using GarmeNix.Models;
using GarmeNix.ViewsModels;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace GarmeNix
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VertexAnalytics : ContentPage, INotifyPropertyChanged, INotifyCollectionChanged
	{
        public event NotifyCollectionChangedEventHandler CollectionChanged;

		public VertexAnalytics ()
		{
			InitializeComponent ();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Below 550 units wide the views stack: AnalyticsFrame fills row 0 across three
            // columns and FullView sits in row 2. At 550 or more they sit side by side, with
            // AnalyticsFrame in column 0 spanning 10 rows and 2 columns and FullView in column 2.
            if (width < 550)
            {
                Grid.SetColumn(FullView, 0);
                Grid.SetRow(FullView, 2);
                Grid.SetColumn(AnalyticsFrame, 0);
                Grid.SetRow(AnalyticsFrame, 0);
                Grid.SetRowSpan(AnalyticsFrame, 1);
                Grid.SetColumnSpan(AnalyticsFrame, 3);
            }
            else
            {
                Grid.SetColumn(AnalyticsFrame, 0);
                Grid.SetColumn(FullView, 2);
                Grid.SetRow(AnalyticsFrame, 2);
                Grid.SetRow(FullView, 0);
                Grid.SetRowSpan(AnalyticsFrame, 10);
                Grid.SetColumnSpan(AnalyticsFrame, 2);
            }
            base.OnSizeAllocated(width, height);
        }

        private void Chart_SelectionChanged(object sender, ChartSelectionEventArgs e)
        {
            // Undoes the flag that TapGestureRecognizer_Tapped sets.
            VertexAnalyticsViewModel.hasCardBeenTapped = false;
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The frame's AutomationId carries the card's position as text, for example "3",
                // and int.Parse turns it into the index used below.
                var index = ((Frame)sender).AutomationId;
                var vertexanalyticsviewmodel = this.BindingContext as VertexAnalyticsViewModel;
                var analyticslist = vertexanalyticsviewmodel.AnalyticsList;
                var tradeheaderslist = vertexanalyticsviewmodel.TradeHeadersList;
                if (analyticslist.Length>=int.Parse(index))
                {
                   var item = analyticslist.GetItem(int.Parse(index));

                    var clickedcard = item;
                    if (sender is Frame frame)
                    {
                        Device.BeginInvokeOnMainThread(new Action(() => { vertexanalyticsviewmodel.OnTransactionSummaryPressed(clickedcard); }));
                        VertexAnalyticsViewModel.hasCardBeenTapped = true;
                    }
                }
            }
            catch(Exception ex)
            {
                // Any exception here, such as a non-numeric AutomationId or a binding context of
                // another type, is only written to debug output.
                Debug.WriteLine("TapGestureRecognizer_Tapped={0}",ex.Message.ToString());
            }
        }
    }
}
