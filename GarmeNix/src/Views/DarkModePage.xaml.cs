/*
 * A settings page for dark mode whose code only loads its markup, with an empty disappearing
 * handler.
 */
using GarmeNix.Models;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class DarkModePage : Xamarin.Forms.ContentPage
    {
        public DarkModePage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            
        }
    }
}
