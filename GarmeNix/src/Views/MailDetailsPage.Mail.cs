using GarmeNix.Responses;

namespace GarmeNix.Views
{
    public partial class MailDetailsPage
    {
        /// <summary>
        /// The mail the page shows, which the reply button answers.
        /// </summary>
        Mail article;

        /// <summary>
        /// Shows the mail and asks the server for its body, which fills it when it comes.
        /// </summary>
        async void getMailMessageRequest(Mail mail)
        {
            article = mail;
            BindingContext = mail;
            mail.MailLoaded += MailLoaded;
            mail.Body = await App.TcpClient.Ask(reply => App.TcpClient.GetMailBody(mail.ID.ToString(), reply));
            mail.LoadMailDetails();
        }
    }
}
