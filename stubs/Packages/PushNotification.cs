// Stands in for Plugin.FirebasePushNotification: no push service is reached, so no token or message ever arrives.
using System;
using System.Collections.Generic;

namespace Plugin.FirebasePushNotification
{
    public class FirebasePushNotificationTokenEventArgs : EventArgs
    {
        public FirebasePushNotificationTokenEventArgs(string token) => Token = token;
        public string Token { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) => Data = data;
        public IDictionary<string, object> Data { get; }
    }

    public delegate void FirebasePushNotificationTokenEventHandler(object source, FirebasePushNotificationTokenEventArgs e);

    public interface IFirebasePushNotification
    {
        event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current { get; } = new NoPushService();

        class NoPushService : IFirebasePushNotification
        {
            /// <summary>
            /// Handlers added here are kept but never called, whereas the plugin calls them with
            /// each refreshed token.
            /// </summary>
            public event FirebasePushNotificationTokenEventHandler OnTokenRefresh;
        }
    }
}
