namespace GarmeNix.Enums
{
    /// <summary>The side of a deal.</summary>
    public enum DealingType
    {
        BUY,
        SELL,
    }

    /// <summary>How a page is opened: pushed on the stack, or shown over it.</summary>
    public enum NavigationType
    {
        Push,
        Modal,
    }

    /// <summary>The currencies a reply's error can name.</summary>
    public enum Currency
    {
        USD,
        EUR,
        GBP,
        JPY,
    }

    /// <summary>A reply's error: the app's own, for a request that could not be served.</summary>
    public enum ErrorCode
    {
        None,
        _customExceptionErrorCode,
    }
}
