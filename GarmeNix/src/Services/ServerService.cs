/*
 * Reads the dealing servers from the servers.xml resource embedded in the assembly and narrows
 * them by company name for a search; ServerDomainConfig holds the one that was chosen.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using GarmeNix.Responses;

namespace GarmeNix.Services
{
    /// <summary>
    /// The list of dealing servers the app ships (servers.xml).
    /// </summary>
    public partial class ServerService
    {
        public List<Server> GetListOfServers()
        {
            // Each call opens and deserializes the resource again; an XML with no server list
            // gives an empty list, not null.
            using (var stream = typeof(ServerService).Assembly.GetManifestResourceStream("servers.xml"))
                return ((Servers)new XmlSerializer(typeof(Servers)).Deserialize(stream)).ServersList ?? new List<Server>();
        }

        /// <summary>
        /// Case-insensitive substring match: query "ab" matches "XABY"; servers with no company
        /// name never match.
        /// </summary>
        public List<Server> GetFilteredListOfServers(string query, List<Server> servers) =>
            servers.FindAll(server => server.CompanyName != null && server.CompanyName.ToLower().Contains(query.ToLower()));
    }

    /// <summary>
    /// The server chosen on the server page.
    /// </summary>
    public class ServerDomainConfig
    {
        public static ServerDomainConfig Instance { get; } = new ServerDomainConfig();

        public string ServerIP { get; set; }

        public string ServerDomain { get; set; }

        public string ServerLogo { get; set; }

        public string ServerName { get; set; }
    }
}
