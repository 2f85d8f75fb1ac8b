/*
 * Root tabbed page; each time it disappears it starts StreamClose and does not wait for it to
 * finish.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Responses;
using Newtonsoft.Json;
using GarmeNix.Services;

namespace GarmeNix
{
	public partial class MainPage : TabbedPage
	{
        public MainPage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _ = StreamClose();
        }
    }
}
