/*
 * A WebClient that applies its Timeout, in milliseconds, to each request it creates; a zero or
 * negative value leaves the request's default timeout.
 */
using System;
using System.Net;

namespace GarmeNix.Models
{
	public class WebClientWithTimeout : WebClient
	{
		
		public int Timeout { private get; set; }
		
		protected override WebRequest GetWebRequest(Uri address)
		{
			WebRequest request = base.GetWebRequest(address);
			if (request != null && Timeout > 0)
			{
				request.Timeout = Timeout;
			}
			return request;
		}
		
		public WebClientWithTimeout()
		{
			
		}
	}
}
