using System.Net;

namespace GarmeNix.Models
{
	/// <summary>
	/// WebClient subclass carrying a timeout value set by callers.
	/// </summary>
	public class WebClientWithTimeout : WebClient
	{
		
		public int Timeout { private get; set; }
		
		public WebClientWithTimeout()
		{
			
		}
	}
}
