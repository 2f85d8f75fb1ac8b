// Stands in for Acr.UserDialogs: its dialogs are shown through Forms' own page dialogs on the main page, so the phone shows them.
using System;
using Color = System.Drawing.Color;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        static void OnTop(Action<Page> show) => Device.BeginInvokeOnMainThread(() =>
        {
            var page = Application.Current?.MainPage;
            if (page != null)
                show(page);
        });

        public void Alert(string message, string title = null, string okText = null) =>
            OnTop(page => page.DisplayAlert(title, message, okText ?? "OK"));

        public System.Threading.Tasks.Task AlertAsync(string message, string title = null, string okText = null, System.Threading.CancellationToken? cancelToken = null)
        {
            // The cancel token is ignored, whereas Acr.UserDialogs dismisses the alert on
            // cancellation; without a main page this task never completes.
            var shown = new System.Threading.Tasks.TaskCompletionSource<bool>();
            OnTop(async page => { await page.DisplayAlert(title, message, okText ?? "OK"); shown.TrySetResult(true); });
            return shown.Task;
        }

        public void Confirm(ConfirmConfig config) =>
            OnTop(async page => config.OnAction?.Invoke(await page.DisplayAlert(config.Title, config.Message, config.OkText, config.CancelText)));

        /// <summary>A toast is shown as a message with its action's button (or OK); pressing the action's button runs it.</summary>
        public void Toast(ToastConfig config) =>
            OnTop(async page =>
            {
                var button = config.ToastAction?.Text ?? "OK";
                // Duration and colours go unused, and the alert waits for a press, so the action
                // runs on every dismissal; Acr.UserDialogs hides the toast after its Duration
                // without running the action.
                await page.DisplayAlert("", config.Message, button);
                config.ToastAction?.Action?.Invoke(null);
            });

        /// <summary>The phone shows no loading dialog, so there is nothing to show or hide.</summary>
        public void ShowLoading(string title = null) { }

        public void HideLoading() { }

        /// <summary>The phone shows no progress dialog; the dialog keeps the percentage it is given.</summary>
        public IProgressDialog Progress(string title = null) => new ProgressDialog { Title = title };

        sealed class ProgressDialog : IProgressDialog
        {
            public string Title { get; set; }
            public int PercentComplete { get; set; }
            public void Hide() { }
        }

        public System.Threading.Tasks.Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null) =>
            Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(title, message, okText ?? "OK", cancelText ?? "Cancel"));

        public System.Threading.Tasks.Task<bool> ConfirmAsync(ConfirmConfig config) =>
            ConfirmAsync(config.Message, config.Title, config.OkText, config.CancelText).ContinueWith(t => { config.OnAction?.Invoke(t.Result); return t.Result; });

        public void Alert(AlertConfig config) => Alert(config.Message, config.Title, config.OkText);

        public System.Threading.Tasks.Task AlertAsync(AlertConfig config) => AlertAsync(config.Message, config.Title, config.OkText);

        public void Toast(string message, TimeSpan? duration = null) => Toast(new ToastConfig(message) { Duration = duration ?? TimeSpan.FromSeconds(3) });

        /// <summary>The input type is a keyboard hint only; the prompt reads text as it is.</summary>
        public System.Threading.Tasks.Task<PromptResult> PromptAsync(string message, string title = null, string okText = null, string cancelText = null, string placeholder = "", InputType inputType = InputType.Default) =>
            PromptAsync(new PromptConfig { Message = message, Title = title, OkText = okText ?? "OK", CancelText = cancelText ?? "Cancel", Placeholder = placeholder });

        /// <summary>
        /// No loading dialog appears and Hide does nothing, unlike Acr.UserDialogs, which shows one
        /// until it is hidden.
        /// </summary>
        public IProgressDialog Loading(string title = null) => new ProgressDialog { Title = title };

        /// <summary>
        /// The cancel token is ignored, whereas Acr.UserDialogs closes the sheet on cancellation.
        /// </summary>
        public System.Threading.Tasks.Task<string> ActionSheetAsync(string title, string cancel, string destructive, System.Threading.CancellationToken? cancelToken = null, params string[] buttons) =>
            Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayActionSheet(title, cancel, destructive, buttons));

        public System.Threading.Tasks.Task<PromptResult> PromptAsync(PromptConfig config) => Device.InvokeOnMainThreadAsync(async () =>
        {
            var text = await Application.Current.MainPage.DisplayPromptAsync(config.Title, config.Message, config.OkText, config.CancelText, config.Placeholder);
            return new PromptResult { Ok = text != null, Text = text };
        });
    }

    public enum InputType
    {
        Default,
        Name
    }

    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
    }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
        public string CancelText { get; set; } = "Cancel";
        public string Placeholder { get; set; }
    }

    public class PromptResult
    {
        public bool Ok { get; set; }
        public string Text { get; set; }
    }

    public interface IProgressDialog
    {
        int PercentComplete { get; set; }
        void Hide();
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "OK";
        public string CancelText { get; set; } = "Cancel";
        public Action<bool> OnAction { get; set; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message) => Message = message;

        public string Message { get; }
        public Color BackgroundColor { get; set; }
        public Color MessageTextColor { get; set; }
        public TimeSpan Duration { get; set; }
        public ToastAction ToastAction { get; private set; }

        public ToastConfig SetDuration(int milliseconds) { Duration = TimeSpan.FromMilliseconds(milliseconds); return this; }
        public ToastConfig SetMessageTextColor(Color color) { MessageTextColor = color; return this; }
        public ToastConfig SetBackgroundColor(Color color) { BackgroundColor = color; return this; }
        public ToastConfig Action(ToastAction action) { ToastAction = action; return this; }
    }

    public class ToastAction
    {
        public ToastAction(string text, Action<object> action)
        {
            Text = text;
            Action = action;
        }

        public string Text { get; }
        public Action<object> Action { get; }
    }
}
