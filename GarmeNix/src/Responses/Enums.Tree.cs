namespace GarmeNix.Responses
{
    public static partial class Enums
    {
        /// <summary>What a node of the account tree stands for.</summary>
        public enum NodeType
        {
            Folder,
            Account,
            Client
        }
    }
}
