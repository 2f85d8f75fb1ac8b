/*
 * Page compiled from XAML at build time through XamlCompilation; its code-behind only loads the
 * components and has an empty focus handler for web1.
 */
using GarmeNix.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class webviwpage : ContentPage
    {
        public webviwpage()
        {
            InitializeComponent();
        }

        private void web1_Focused(object sender, FocusEventArgs e)
        {
        }
    }
}
