/*
 * Describes one token: an enum identifier, an integer, a key, a description, a parameter count, an
 * or-more flag and a response type. Key, Description, ParametersCount, OrMore and ResponseType
 * have setters but no getters, so from outside the class only TokenID and Token can be read back.
 */
using System;

namespace GarmeNix
{
    public partial class VFXToken
    {
        public TokensEnum TokenID;
        public int Token;
        string _key; public string Key { set => _key = value; }
        string _description; public string Description { set => _description = value; }
        int _parametersCount; public int ParametersCount { set => _parametersCount = value; }
        bool _orMore; public bool OrMore { set => _orMore = value; }
        Type _responseType; public Type ResponseType { set => _responseType = value; }

        /// <summary>
        /// The constructor sets neither Token nor OrMore, so Token stays 0 and OrMore stays false
        /// until they are assigned.
        /// </summary>
        public VFXToken(TokensEnum TokenID, string Key, string Description, int ParametersCount, Type ResponseType)
        {
            this.TokenID = TokenID;
            this.Key = Key;
            this.Description = Description;
            this.ParametersCount = ParametersCount;
            this.ResponseType = ResponseType;
        }
    }
}
