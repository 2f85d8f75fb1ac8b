using System;
using GarmeNix.Views;

namespace GarmeNix
{
    /// <summary>
    /// Forms' messaging centre, with the one instance through which the screens ask the app for a view
    /// (the authentication popup, a refresh of the market watch).
    /// </summary>
    public class MessagingCenter : Xamarin.Forms.MessagingCenter
    {
        static readonly MessagingCenter instance = new MessagingCenter();

        public static MessagingCenter GetMessagingCenter() => instance;

        public Action<object, MessageViewArgs> MessageViewAction { get; set; }
    }
}
