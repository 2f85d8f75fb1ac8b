using System;
using System.Text;

namespace GarmeNix
{
    /// <summary>
    /// The protocol's text encoding: a frame goes out as UTF-8 bytes, and each parameter value,
    /// error text and result payload travels as Base64 of its UTF-8 bytes, so no value can hold a
    /// frame or parameter separator.
    /// </summary>
    public partial class VFXToken
    {
        public VFXToken()
        {
        }

        public static byte[] GenerateBytes(string data)
        {
            return Encoding.UTF8.GetBytes(data);
        }

        public string EncryptParameters(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        public string DecryptServerParameters(string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text ?? ""));
        }
    }
}
