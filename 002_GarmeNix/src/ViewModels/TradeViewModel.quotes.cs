namespace GarmeNix.ViewModels
{
    public partial class TradeViewModel
    {
        /// <summary>The trades view the view model backs.</summary>
        internal TradeView MainPage { get; set; }

        /// <summary>Lists the kept open positions and starts re-pricing them.</summary>
        void ShowPositions()
        {
            Positions.Clear();
            foreach (var position in Cache.Positions)
                Positions.Add(position);
            if (MainPage != null)
                OnCallBack();
        }
    }
}
