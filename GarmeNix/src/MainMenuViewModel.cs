/*
 * Maps flyout menu entries to page types, creates the chosen page and shows it as the flyout's
 * detail inside a new NavigationPage. Logout ends the session and replaces the main page with the
 * login page. vfxvm holds the one shared instance, and the static constructor in the other part
 * adds the Charts and FAQ pages and sets About again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarmeNix.MasterPage;
using GarmeNix.Views;
using GarmeNix.Views.Pages.Fragment_Pages.Home_Pages;
using Xamarin.Forms;

namespace GarmeNix
{
    /// <summary>
    /// The app's view models that outlive a page.
    /// </summary>
    public static class vfxvm
    {
        /// <summary>
        /// Created once, when vfxvm is first used.
        /// </summary>
        public static MainMenuViewModel MainMenuVM { get; } = new MainMenuViewModel();
    }

    /// <summary>
    /// Opens the page of a flyout menu entry as the flyout's detail (the account tree with the
    /// login's accounts loaded); entries whose page is not listed open nothing.
    /// </summary>
    public partial class MainMenuViewModel
    {
        /// <summary>
        /// Entries that are missing here, such as Process or Logout, open nothing.
        /// </summary>
        static readonly Dictionary<MenuItemTypeEnum, Type> MenuPages = new Dictionary<MenuItemTypeEnum, Type>
        {
            { MenuItemTypeEnum.HomePage, typeof(Fragment_HomePage) },
            { MenuItemTypeEnum.Quote, typeof(QuoteLazyViewPage) },
            { MenuItemTypeEnum.News, typeof(NewsPage) },
            { MenuItemTypeEnum.Alerts, typeof(AlertsPage) },
            { MenuItemTypeEnum.MailInbox, typeof(MailPage) },
            { MenuItemTypeEnum.Journal, typeof(JournalPage) },
            { MenuItemTypeEnum.Reports, typeof(StatementPage) },
            { MenuItemTypeEnum.OneClickSettings, typeof(SettingPage) },
            { MenuItemTypeEnum.About, typeof(AboutPage) },
            { MenuItemTypeEnum.BalanceSummary, typeof(TreePage) },
        };

        public void NavigateToMasterPage(MenuAppPages page)
        {
            // Returns silently when the main page is not a FlyoutPage1 or the entry has no page.
            if (!(Application.Current.MainPage is FlyoutPage1 flyout) || !MenuPages.TryGetValue(page.Index, out var type))
                return;
            Fragment_HomePage.HomepageToNavigateTo = type;
            // The page type needs a parameterless constructor, or Activator throws.
            var opened = (Page)Activator.CreateInstance(type);
            // A TreePage gets a new TreeViewModel, and OnCallBack runs before it is bound.
            if (opened is TreePage tree)
            {
                var model = new ViewModels.TreeViewModel();
                model.OnCallBack();
                tree.BindingContext = model;
            }
            flyout.Detail = new NavigationPage(opened);
            // Closes the menu so that the new detail can be seen.
            flyout.IsPresented = false;
        }

        public Task Navigate_LogoutAsync()
        {
            // The session is logged out before the login page replaces the flyout.
            App.TcpClient.Logout();
            Application.Current.MainPage = new LoginPage();
            return Task.CompletedTask;
        }
    }
}
