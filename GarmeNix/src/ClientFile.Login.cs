namespace GarmeNix
{
    public partial class ClientFile
    {
        /// <summary>The server and the credentials the client was last reset to.</summary>
        public LoginConfig loginConfigs { get; set; }

        public Responses.UserInformation UserInformation { get; set; } = new Responses.UserInformation();
    }
}
