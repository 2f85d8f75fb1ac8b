namespace GarmeNix.Views
{
    /// <summary>The tabs of the account tree's details, as stored under AppConstants.TreeSelectedTab.</summary>
    public enum TreePageSelection
    {
        AccountDetail,
        AgGridBalanceTab,
        AgGridEquityTab,
        AgGridMarginTab,
        AgGridFreeMarginTab,
        AgGridMarginLevelTab,
        AgGridFloatingPLTab,
        ChartAccountGraphTab
    }
}
