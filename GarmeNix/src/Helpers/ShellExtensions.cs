using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarmeNix.Helpers
{
    public static class ShellExtensions
    {
        /// <summary>
        /// Goes to the route with the parameters as its query, each value as its text.
        /// </summary>
        public static Task GoToAsync(this Shell shell, ShellNavigationState state, IDictionary<string, object> parameters)
        {
            var query = string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value?.ToString() ?? "")));
            return shell.GoToAsync(state.Location.OriginalString + (query.Length > 0 ? "?" + query : ""));
        }
    }
}
