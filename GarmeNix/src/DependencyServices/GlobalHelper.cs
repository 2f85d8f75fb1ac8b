/*
 * Registered with the DependencyService, it sets a page's tool bar to the given items, in list
 * order.
 */
using System.Collections.Generic;
using Xamarin.Forms;

[assembly: Dependency(typeof(GarmeNix.DependencyServices.GlobalHelper))]

namespace GarmeNix.DependencyServices
{
    public class GlobalHelper : IGlobalHelper
    {
        public void ToolBarMenu(Page page, List<ToolbarItem> items)
        {
            // Clearing first keeps repeated calls from stacking duplicate items.
            page.ToolbarItems.Clear();
            foreach (var item in items)
                page.ToolbarItems.Add(item);
        }
    }
}
