namespace GarmeNix.Responses
{
    public partial class Mail
    {
        /// <summary>
        /// Who sent the mail, as the mail list searches it.
        /// </summary>
        public string From => senderName;

        /// <summary>
        /// The mail's id, by which its body is asked for.
        /// </summary>
        public long Identifier => id;
    }
}
