namespace GarmeNix.Services.Repository
{
    /// <summary>
    /// The kinds of node in the client account tree.
    /// </summary>
    public static class GetClientAccount
    {
        public const string RootClient = "Root";
        public const string DirectClient = "Direct";
        public const string Group = "Group";
    }
}
