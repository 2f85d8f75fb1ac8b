namespace GarmeNix
{
    public static class TokensEnumExtensions
    {
        /// <summary>
        /// The request description of a message code: its number, and its name as key and description.
        /// </summary>
        public static VFXToken GetToken(this TokensEnum Token)
        {
            return new VFXToken(Token, Token.ToString(), Token.ToString(), 0, null) { Token = (int)Token };
        }
    }
}
