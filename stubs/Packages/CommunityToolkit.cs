// Stands in for Xamarin.CommunityToolkit: the lazy view (a ContentView that creates its content when its page first appears), async commands and the page toast.
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public abstract class BaseLazyView : ContentView, IDisposable
    {
        Page page;

        public bool IsLoaded { get; private set; }

        protected void SetIsLoaded(bool isLoaded) => IsLoaded = isLoaded;

        /// <summary>Creates the view named by the derived lazy view's type argument (a View with a parameterless constructor).</summary>
        public virtual ValueTask LoadViewAsync()
        {
            var viewType = GetType().GetGenericArguments().FirstOrDefault(t => typeof(View).IsAssignableFrom(t));
            if (viewType != null)
                Content = (View)Activator.CreateInstance(viewType);
            SetIsLoaded(true);
            return new ValueTask(Task.CompletedTask);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            FindPage();
        }

        /// <summary>Lets go of the content it made, where that holds anything to let go of.</summary>
        public void Dispose() => (Content as IDisposable)?.Dispose();

        /// <summary>
        /// Follows the page the view sits on (an ancestor may get its own parent later) and loads
        /// the content when that page appears.
        /// </summary>
        void FindPage()
        {
            if (page != null)
                page.Appearing -= PageAppearing;
            Element parent = this;
            while (parent.Parent != null && !(parent is Page))
                parent = parent.Parent;
            page = parent as Page;
            if (page != null)
                page.Appearing += PageAppearing;
            else if (parent != this)
                parent.PropertyChanged += AncestorChanged;
        }

        void AncestorChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Parent))
                return;
            ((Element)sender).PropertyChanged -= AncestorChanged;
            FindPage();
        }

        async void PageAppearing(object sender, EventArgs e)
        {
            if (!IsLoaded)
                await LoadViewAsync();
        }
    }

    public class LazyView<TView> : BaseLazyView where TView : View, new()
    {
        public override ValueTask LoadViewAsync()
        {
            Content = new TView { BindingContext = BindingContext };
            SetIsLoaded(true);
            return new ValueTask(Task.CompletedTask);
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    using Xamarin.CommunityToolkit.UI.Views;

    public static class ToolkitExtensions
    {
        /// <summary>Creates the lazy view's content now, if it isn't there yet.</summary>
        public static void ObtainView(this BaseLazyView view)
        {
            if (!view.IsLoaded)
                _ = view.LoadViewAsync();
        }

        /// <summary>A toast is shown as a message with an OK button.</summary>
        public static Task DisplayToastAsync(this Page page, string message, int durationMilliseconds = 3000) =>
            page.DisplayAlert("", message, "OK");
    }
}

namespace Xamarin.CommunityToolkit.ObjectModel
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public static class ObservableExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items) => new ObservableCollection<T>(items);
    }

    public interface IAsyncCommand<T> : ICommand
    {
        Task ExecuteAsync(T parameter);
    }

    public class AsyncCommand<T> : IAsyncCommand<T>
    {
        readonly Func<T, Task> execute;

        public AsyncCommand(Func<T, Task> execute) => this.execute = execute;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public Task ExecuteAsync(T parameter) => execute(parameter);

        public async void Execute(object parameter) => await ExecuteAsync((T)parameter);
    }
}
