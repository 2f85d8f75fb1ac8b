using Xamarin.Forms;

namespace GarmeNix.Bases
{
    /// <summary>
    /// The net positions screen's filter buttons: the last one tapped runs again to refresh the list
    /// (at first, the one that reloads every net position).
    /// </summary>
    public static class NetMain
    {
        static Button lasTapedNetbtn;

        public static Button LasTapedNetbtn
        {
            get => lasTapedNetbtn ?? (lasTapedNetbtn = new Button { Command = new Command(() => _ = App.Instance.netTradeReloadAllData.Execute()) });
            set => lasTapedNetbtn = value;
        }
    }
}
