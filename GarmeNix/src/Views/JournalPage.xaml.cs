/*
 * A journal page whose code only loads its compiled markup and passes its appearing event to the
 * base page; everything else comes from the markup.
 */
using Syncfusion.SfChart.XForms;
using GarmeNix.Models;
using GarmeNix.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class JournalPage : Xamarin.Forms.ContentPage
    {
        public JournalPage()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

    }
}
