using SQLite;

namespace GarmeNix.Responses
{
    /// <summary>
    /// A saved account as the saved-users screen reads it: built from a saved user, not stored here.
    /// </summary>
    public partial class Account
    {
        [Ignore] public string login { get; set; }
        [Ignore] public string server { get; set; }
        [Ignore] public string pass { get; set; }
        [Ignore] public string fullname { get; set; }
        [Ignore] public bool is_selected { get; set; }
        [Ignore] public int plus_ftr { get; set; }
        [Ignore] public bool HasImage { get; set; }
        [Ignore] public long Balance { get; set; }
    }
}
