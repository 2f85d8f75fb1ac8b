// Stands in for Plugin.Connectivity: answers from the phone's own network state (Xamarin.Essentials' Connectivity).
using System;
using Xamarin.Essentials;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }

    /// <summary>
    /// The plugin's interface also offers connection types, bandwidths and reachability checks;
    /// this one has only the connection flag and its change event.
    /// </summary>
    public interface IConnectivity
    {
        bool IsConnected { get; }
        event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}

namespace Plugin.Connectivity
{
    using Plugin.Connectivity.Abstractions;

    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new PhoneConnectivity();

        class PhoneConnectivity : IConnectivity
        {
            EventHandler<ConnectivityChangedEventArgs> changed;

            public bool IsConnected => Xamarin.Essentials.Connectivity.NetworkAccess == NetworkAccess.Internet;

            public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
            {
                add
                {
                    if (changed == null)
                        Xamarin.Essentials.Connectivity.ConnectivityChanged += Relay;
                    changed += value;
                }
                remove
                {
                    changed -= value;
                    if (changed == null)
                        Xamarin.Essentials.Connectivity.ConnectivityChanged -= Relay;
                }
            }

            void Relay(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e) =>
                changed?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = e.NetworkAccess == NetworkAccess.Internet });
        }
    }
}
