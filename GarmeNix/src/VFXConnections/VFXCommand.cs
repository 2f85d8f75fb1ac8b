namespace VFXConnections
{
    /// <summary>
    /// The dealing server's commands. A request frame starts with the command's name
    /// ("SendAuth|1!...@"), so the name, not the number, is what the server reads.
    /// </summary>
    public enum VFXCommand
    {
        SendAuth,
        Logout,
        SelectAccount,
        GetAccountSummary,
        GetSymbolPrice,
        GetServerSymbols,
        DownloadSymbolsParameters,
        SetGloabls,
        OnlinePayment,
        GetOpenPositions,
        GetActiveOrders,
        GetTradesHistoryFirst,
        NewBuyOrder,
        NewSellOrder,
        NewLimitOrder,
        UpdateLimitOrder,
        NewFixedOrder,
        NewDeliveryOrder,
        NewManageOrder,
        UpdateManageOrder,
        CloseOrder,
        CloseSelectedOrders,
        CloseByHedge,
        CancelSelectedLimits,
        CancelSelectedManages,
        SwitchRequotedOrder,
        RejectRequotedOrder,
        ClientDeliveryItems,
        DeleteMail,
        CreateAlert,
        UpdateAlert,
        DeleteAlert,
        GetAlerts,
        SendOTP,
        SubmitOTP,
    }
}
