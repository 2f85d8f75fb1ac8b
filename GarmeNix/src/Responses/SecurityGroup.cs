namespace GarmeNix.Responses
{
    /// <summary>A user group's rights: trumped marks the group whose accounts are the user's own.</summary>
    public class SecurityGroup
    {
        public bool trumped { get; set; }
    }
}
