using System.Collections.Generic;
using System.Linq;
using GarmeNix.Responses;

namespace GarmeNix
{
    public static class UtilFunctions
    {
        /// <summary>
        /// The servers on which a demo account may be opened.
        /// </summary>
        public static List<Server> AllowDemoAccount(List<Server> servers) => servers.Where(server => server.CreateDemo).ToList();

        /// <summary>
        /// The current server when demo accounts may be opened on it, else the first that allows them.
        /// </summary>
        public static Server SelectServerByDefault(Server current, List<Server> granted) =>
            current != null && granted.Contains(current) ? current : granted.FirstOrDefault();
    }
}
