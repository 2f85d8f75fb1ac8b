/*
 * A password-change page that hands its confirm, new and old entries, in that order, to
 * `SettingsModel` each time an entry gains or loses focus.
 */
using GarmeNix.Models;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using Xamarin.Forms;

namespace GarmeNix.Views
{
    public partial class ChangePWpage : Xamarin.Forms.ContentPage
    {
        public ChangePWpage()
        {
            InitializeComponent();
        }

        void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            SettingsModel.AppEntryUnfocused(ConfirmPW, NewPW, OldPW);
        }

        void Entry_focused(object sender, FocusEventArgs e)
        {
            SettingsModel.AppEntryFocused(ConfirmPW, NewPW, OldPW);
        }
    }
}
