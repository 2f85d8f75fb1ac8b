using System.Collections.Generic;
using Xamarin.Forms;

namespace GarmeNix.DependencyServices
{
    /// <summary>The screens' shared helpers that a platform may provide.</summary>
    public interface IGlobalHelper
    {
        /// <summary>Puts the items on the page's tool bar.</summary>
        void ToolBarMenu(Page page, List<ToolbarItem> items);
    }
}
