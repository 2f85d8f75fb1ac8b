/*
 * Models one mail item for display in Xamarin.Forms. Setting Body raises PropertyChanged through
 * OnPropertyChanged, LoadMailDetails raises MailLoaded for any subscribers, and LongDisplayedTime
 * builds a display string from the stored time relative to the local current date.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
namespace GarmeNix.Responses;

public partial class Mail : INotifyPropertyChanged, INotifyCollectionChanged
{
    public long ID
    {
        get => id;
        set
        {
            id = value;
        }
    }

    public string Body
    {
        get => body;
        set
        {
            body = value;
            // CallerMemberName fills in "Body" here, so bindings on Body are told to refresh.
            OnPropertyChanged();
        }
    }

    public string SenderName
    {
        get => senderName;
        set
        {
            senderName = value;
        }
    }

    /// <summary>
    /// This is a get-only auto-property, so it can be assigned only in a constructor or
    /// initializer.
    /// </summary>
    public string FromSenderName { get; }

    public string FullName
    {
        set
        {
        }
    }

    public string Subject
    {
        get => subject;
        set
        {
            subject = value;
        }
    }

    public string MailDate
    {
        set
        {
        }
    }

    public DateTime Time
    {
        set
        {
            // LongDisplayedTime reads this field, but no change notification is raised here, so a
            // bound display of that string does not update on its own.
            time = value;
        }
    }

    public bool MailStatus
    {
        set
        {
        }
    }

    public string MailContent
    {
        set
        {
        }
    }

    public event EventHandler MailLoaded;

    public string IconSource
    {
        set
        {
        }
    }

    public bool CanReply
    {
        set
        {
        }
    }

    public Color FontColor
    {
        set
        {
        }
    }

    public FontAttributes FontAttributes
    {
        set
        {
        }
    }

    private bool status = false;

    private string iconSource;

    private FontAttributes fontattributes;

    private long id;

    private string body;

    private string senderName;

    private string fullName;

    private string subject;

    private string _MailDate;

    private DateTime time;

    private string mailcontent;

    public int SenderType;

    private bool _CanReply = false;

    public event PropertyChangedEventHandler PropertyChanged;

    internal void LoadMailDetails()
    {
        // The event is null when nobody has subscribed, and invoking it then would throw. Handlers
        // receive null event args.
        if (MailLoaded != null)
        {
            MailLoaded(this, null);
        }
    }

    public string LongDisplayedTime
    {
        get
        {
            string result = string.Empty;
            // flag marks a time whose date part is left off: today here, and yesterday below.
            bool flag = time.Date == DateTime.Now.Date;
            string format = "d MMM";
            if (flag)
            {
                format = "dddd, d M, yyyy";
            }
            // For yesterday the date is replaced with a fixed word, so a mail from yesterday at
            // 18:45 reads "18:45, Yesterday, ".
            if (time.Date == DateTime.Now.Date.AddDays(-1.0))
            {
                flag = true;
                result = "Yesterday, ";
            }
            if (!flag)
            {
                // Older mails get the day number and abbreviated month name, formatted with the
                // current culture.
                result += time.ToString(format);
            }
            // The HH:mm prefix is added in every case, so a mail from today at 08:05 reads just
            // "08:05, ".
            result = time.ToString("HH:mm, ") + result;
            return result;
        }
    }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public event NotifyCollectionChangedEventHandler CollectionChanged;
}
