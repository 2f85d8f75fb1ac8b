/*
 * Content view whose default constructor replaces the XAML content with a TipView sized 320 by
 * 200; the string overload only loads the XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarmeNix.Views;

namespace GarmeNix.Views
{
    public partial class TipPage : ContentView
    {
        public TipPage()
        {
            InitializeComponent();

            Content = new TipView(ImageConstants.TipIcon, Translate.AgGridChartMessage, string.Empty, 320, 200);
        }

        public TipPage(string ImageName)
        {
            InitializeComponent();
        }
    }
}
