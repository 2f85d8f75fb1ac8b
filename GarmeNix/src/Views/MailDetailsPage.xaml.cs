using System;
using GarmeNix.Responses;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarmeNix.Views
{
    public partial class MailDetailsPage : ContentPage
    {
        /// <summary>
        /// The mail message request starts from the constructor, before the page appears.
        /// </summary>
        public MailDetailsPage(Mail mail)
        {
            InitializeComponent();
            getMailMessageRequest(mail);

        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }

        private void MailLoaded(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This page is popped before navigating, so the mail screen opens over the inbox rather
        /// than over this mail.
        /// </summary>
        private async void replyButton_Clicked(object sender, EventArgs e)
        {
            await App.NavigatePage.PopAsync(true);
            await (Application.Current.MainPage as FlyoutPage1).NavigatePage("Mail", article);
        }
    }
}
