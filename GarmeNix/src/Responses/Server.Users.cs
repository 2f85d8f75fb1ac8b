namespace GarmeNix.Responses
{
	/// <summary>
	/// The names the saved-users screen reads a server under.
	/// </summary>
	public partial class Server
	{
		public string ServerName => CompanyName;

		public string EasyUrl { get; set; }

		public string Download_URL { get; set; }
	}
}
