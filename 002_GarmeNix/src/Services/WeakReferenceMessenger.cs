using System;
using System.Collections.Generic;

namespace GarmeNix.Services
{
    /// <summary>
    /// Hands a message to the handlers registered for its type.
    /// </summary>
    public class WeakReferenceMessenger
    {
        public static WeakReferenceMessenger Default { get; } = new WeakReferenceMessenger();

        readonly Dictionary<Type, List<Action<object>>> handlers = new Dictionary<Type, List<Action<object>>>();

        public void Register<T>(Action<T> handler)
        {
            if (!handlers.TryGetValue(typeof(T), out var list))
                handlers[typeof(T)] = list = new List<Action<object>>();
            list.Add(message => handler((T)message));
        }

        public T Send<T>(T message)
        {
            if (handlers.TryGetValue(typeof(T), out var list))
                foreach (var handler in list.ToArray())
                    handler(message);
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
