namespace GarmeNix.Models
{
    /// <summary>
    /// The account holder's personal data shown for a real account.
    /// </summary>
    public class PersonalArea
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }
}
