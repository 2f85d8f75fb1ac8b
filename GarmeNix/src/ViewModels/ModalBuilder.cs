using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix.ViewModels
{
    /// <summary>
    /// A dialog put together step by step: a title, a message and buttons, each with what it does.
    /// Shown, it runs the pressed button's action and gives the button's text.
    /// </summary>
    public class ModalBuilder
    {
        string title, message;
        readonly List<KeyValuePair<string, EventHandler>> buttons = new List<KeyValuePair<string, EventHandler>>();

        public ModalBuilder SetTitle(string text) { title = text; return this; }

        public ModalBuilder SetMessageText(string text) { message = text; return this; }

        public ModalBuilder AddButon(string text, EventHandler action)
        {
            buttons.Add(new KeyValuePair<string, EventHandler>(text, action));
            return this;
        }

        public async Task<string> PresentForResultAsync()
        {
            var page = Application.Current.MainPage;
            string pressed;
            if (buttons.Count == 2)
                pressed = await page.DisplayAlert(title, message, buttons[0].Key, buttons[1].Key) ? buttons[0].Key : buttons[1].Key;
            else
                pressed = await page.DisplayActionSheet(message, null, null, buttons.Select(b => b.Key).ToArray());
            buttons.FirstOrDefault(b => b.Key == pressed).Value?.Invoke(this, EventArgs.Empty);
            return pressed;
        }
    }
}
