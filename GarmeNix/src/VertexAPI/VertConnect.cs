using GarmeNix.Responses;

namespace VertexAPI.Connector
{
    /// <summary>The connector's connection: the account it works on.</summary>
    public static class VertConnect
    {
        public static Account Account => CacheStore.SelectedAccount;
    }
}
