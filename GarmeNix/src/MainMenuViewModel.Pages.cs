using GarmeNix.MasterPage;
using GarmeNix.Views;

namespace GarmeNix
{
    public partial class MainMenuViewModel
    {
        /// <summary>
        /// The chart, about and help entries open their pages.
        /// </summary>
        static MainMenuViewModel()
        {
            MenuPages[MenuItemTypeEnum.Charts] = typeof(WebChartPage);
            MenuPages[MenuItemTypeEnum.About] = typeof(AboutPage);
            MenuPages[MenuItemTypeEnum.FAQ] = typeof(HelpPage);
        }
    }
}
