/*
 * Wraps a single Mail for a view, set either through the constructor or later through the public
 * Mail field.
 */
using System.Runtime.CompilerServices;
using GarmeNix.Responses;

namespace GarmeNix.ViewsModels
{
    public class MailBodyViewModel
    {
        public Mail Mail;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailBodyViewModel(Mail mail)
        {
            Mail = mail;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailBodyViewModel()
        {
        }

    }
}
