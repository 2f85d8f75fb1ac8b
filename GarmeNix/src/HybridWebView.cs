/*
 * A WebView that keeps one string callback: RegisterAction replaces it, Cleanup drops it, and
 * InvokeAction passes data to it, doing nothing when no callback is set or the data is null.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarmeNix
{
    public partial class HybridWebView : WebView
    {
        Action<string> action;
        public string Uri { set; get; }
        public WebChartPage WebChartPage { get; set; }

        public void RegisterAction(Action<string> callback)
        {
            action = callback;
        }

        public void Cleanup()
        {
            action = null;
        }

        public void InvokeAction(string data)
        {
            if (action == null || data == null)
            {
                return;
            }
            action.Invoke(data);
        }
    }
}
