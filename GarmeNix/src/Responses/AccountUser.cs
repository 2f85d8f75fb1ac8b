namespace GarmeNix.Responses
{
    /// <summary>The user an account belongs to, with the rights of the user's group.</summary>
    public class AccountUser
    {
        public SecurityGroup SecurityGroup { get; set; }
    }
}
