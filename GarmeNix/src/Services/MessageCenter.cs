using System;
using Acr.UserDialogs;

namespace GarmeNix.Services
{
    public class MessageCenter
    {
        static readonly MessageCenter instance = new MessageCenter();

        public static MessageCenter getInstance() => instance;

        /// <summary>
        /// Takes the waiting indicator off the screen; an event handler's form, so it can also be
        /// hooked to an event.
        /// </summary>
        public void closeWaitingIndicator(object sender, EventArgs e) => UserDialogs.Instance.HideLoading();
    }
}
