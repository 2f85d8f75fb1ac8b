/*
 * Page that only loads its XAML-defined content.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class SilentLoginPage : ContentPage
    {
        public SilentLoginPage()
        {
            InitializeComponent();
        }
    }
}
