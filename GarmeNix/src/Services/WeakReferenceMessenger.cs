namespace GarmeNix.Services
{
    /// <summary>
    /// Hands a message on to the app's messaging centre, under its type's name, to the pages that
    /// subscribe to it there.
    /// </summary>
    public class WeakReferenceMessenger
    {
        public static WeakReferenceMessenger Default { get; } = new WeakReferenceMessenger();

        public T Send<T>(T message) where T : class
        {
            Xamarin.Forms.MessagingCenter.Send<object, T>(this, typeof(T).Name, message);
            return message;
        }
    }

    /// <summary>
    /// Asks the app to open a page.
    /// </summary>
    public class NavPageMessage
    {
        public NavPageMessage(NavPages.NavigationPage page) => Page = page;

        public NavPages.NavigationPage Page { get; }
    }
}

namespace GarmeNix.Services.NavPages
{
    /// <summary>
    /// The pages a NavPageMessage opens (named apart from Forms' NavigationPage).
    /// </summary>
    public enum NavigationPage
    {
        Login,
        AddClientP
    }
}
