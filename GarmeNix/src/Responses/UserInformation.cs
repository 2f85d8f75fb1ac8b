using SQLite;

namespace GarmeNix.Responses
{
    /// <summary>The stored record of the user the client holds; kept by its id.</summary>
    public class UserInformation
    {
        [PrimaryKey] public int ID { get; set; }
    }
}
