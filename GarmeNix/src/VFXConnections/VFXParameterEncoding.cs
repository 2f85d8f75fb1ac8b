using System.Linq;
using GarmeNix;

namespace VFXConnections
{
    public static class VFXParameterEncoding
    {
        /// <summary>
        /// The parameters part of a request frame: each parameter as its name, TKN_END and its
        /// value encrypted by the token (INVALID_PARAMETER for a missing value), joined by ParamSep.
        /// None of these separators can occur in an encrypted value.
        /// </summary>
        public static string GetFullStringWithEncoding(this VFXParameter[] Parameters, VFXToken Token)
        {
            return string.Join(ClientRequest.ParamSep, Parameters.Select(p => p.Name + ClientRequest.TKN_END
                + (p.Value == null ? ClientRequest.INVALID_PARAMETER : Token.EncryptParameters(p.Value))));
        }
    }
}
