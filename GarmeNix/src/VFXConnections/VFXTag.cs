namespace VFXConnections
{
    /// <summary>
    /// The transaction tags a history request names: which of the account's records it asks for.
    /// </summary>
    public static class VFXTag
    {
        /// <summary>
        /// The closed trades.
        /// </summary>
        public const string CloseTag = "Close";
    }
}
