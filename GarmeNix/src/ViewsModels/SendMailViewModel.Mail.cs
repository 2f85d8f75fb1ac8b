namespace GarmeNix.ViewsModels
{
    public partial class SendMailViewModel
    {
        /// <summary>
        /// Asks the server for the body of the mail with that id.
        /// </summary>
        public void GetMailById(long id)
        {
            App.TcpClient.GetMailBody(id.ToString());
        }
    }
}
