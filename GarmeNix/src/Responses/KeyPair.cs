namespace GarmeNix.Responses
{
    /// <summary>A folder of the account tree: its id, its name and its parent folder's id (0 at the root).</summary>
    public class KeyPair
    {
        public int ID { get; set; }
        public string Value { get; set; }
        public int Parent { get; set; }
    }
}
