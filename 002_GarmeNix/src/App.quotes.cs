namespace GarmeNix
{
    public partial class App
    {
        /// <summary>Asks the server again for the account's open positions, which the net positions are made of.</summary>
        internal ReloadCommand netTradeReloadAllData { get; } = new ReloadCommand(() => TcpClient.GetOpenPositions());

        internal ReloadCommand OpenPositionReloadAllData => netTradeReloadAllData;
    }
}
