using System;
using Newtonsoft.Json;

namespace GarmeNix.Responses
{
    public partial class Account
    {
        /// <summary>The day the server trades on, by its clock.</summary>
        [JsonIgnore, SQLite.Ignore]
        public DateTime LastTradeServerDate => App.TcpClient.ServerTime.Date;
    }
}
