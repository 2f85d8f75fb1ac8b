/*
 * Starts the app: in production it first starts App Center analytics and crash reporting, then it
 * hooks connectivity, theme and push-token events, applies a theme resource set and opens the
 * login page. Static helpers on App show toasts and alerts, write journal rows, forward preference
 * calls and swap the main page for the flyout container. OnSleep writes session email info to
 * preferences and OnResume reads it back. FlyoutPage1 shows its detail in a NavigationPage, and a
 * menu selection records the chosen page type on Fragment_HomePage so the next container built
 * without a page opens that type. The flyout view model builds the menu list, rebuilds it when an
 * account summary message arrives, and sends a menu index either to logout or to master-page
 * navigation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Threading.Tasks;
using GarmeNix.Requests;
using GarmeNix.Responses;
using GarmeNix.Views;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Threading;
using System.Linq;
using GarmeNix.Utilities;
using Xamarin.Forms.Internals;
using Plugin.Fingerprint.Abstractions;
using Plugin.Fingerprint;
using Newtonsoft.Json.Linq;
using Acr.UserDialogs;
using GarmeNix.Utilities.DataBase;
using GarmeNix.ViewModels;
using Plugin.FirebasePushNotification;
using Newtonsoft.Json.Serialization;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using GarmeNix.Views.Pages.Fragment_Pages;
using GarmeNix.Pages;
using GarmeNix.Views.Pages.Fragment_Pages.Home_Pages;
using GarmeNix.Views.Pages;
using System.ComponentModel;
using Xamarin.Essentials;
using EditCredentials = GarmeNix.Views.ChangePWpage;
using LoginViewPage = GarmeNix.Views.LoginPage;
using MainContainerMasterDetailPage = GarmeNix.FlyoutPage1;
using MasterDetailPage = Xamarin.Forms.FlyoutPage;

namespace GarmeNix
{
    public partial class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first connectivity event passes the two-minute
        /// check. Both connectivity handlers read and write it, so whichever fires first starts the
        /// window.
        /// </summary>
        public static DateTime LastRefreshTime;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first connectivity event also queues the license
        /// refresh; after that the thirty-minute window applies.
        /// </summary>
        public static DateTime lastRefreshTimeSyncFusionLicense;
        public static bool AppOnBackground;
        private Type pageType;
        public static bool IsChartTradingEnabled { get; set; }
        public static bool IsOneClickTradingEnabled { get; set; }
        public static bool IsGroupingListEnabled { get; set; }

        /// <summary>
        /// InitializeComponent runs before the handlers are attached and before the theme keys are
        /// written into Resources. The login page is built last, so the theme keys are already
        /// present when it is created.
        /// </summary>
        public App()
        {
            if (VFXClientSession.IsProduction)
            {
                AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.None;
                // The log level is set to None before Start, so the App Center SDK writes no log
                // output in production. Analytics and Crashes are the only services started.
                AppCenter.Start("android=<android-app-secret>;" +
                      "ios=<ios-app-secret>;", typeof(Analytics), typeof(Crashes));
            }
            InitializeComponent();
            // Two connectivity sources are subscribed, Xamarin.Essentials and Plugin.Connectivity,
            // and both handlers run the same throttled logic. A single network change may raise
            // both events, but the shared timestamps let only the first one act.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
            Plugin.Connectivity.CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
            RequestedThemeChanged += Current_RequestedThemeChanged;
            // A refreshed push token makes the app call ConnectSocketServices again.
            CrossFirebasePushNotification.Current.OnTokenRefresh += Current_OnTokenRefresh;

            // Called with the default Dark, so the app always starts with the dark resource set
            // whatever the system theme is.
            SetSelectedLanguage();
            // The App instance is passed to the login page. NavigationAsync builds its login page
            // with null instead.
            MainPage = new LoginViewPage(this);
        }

        private static string socialTradingToken;
        /// <summary>
        /// Write-only property with no getter, so the stored token is reachable only through the
        /// private field inside App.
        /// </summary>
        public static string SocialTradingToken
        {
            set
            {
                socialTradingToken = value;
            }
        }

        /// <summary>
        /// Connectivity changes at most once every two minutes reset the streaming wait flags and
        /// ask the platform to exit; events inside that window are ignored.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Example: events at 10:00:00 and 10:01:30 lead to a single exit call at 10:00:00. An
            // event at 10:02:00 is exactly two minutes later, so it passes the check again.
            if ((DateTime.Now - LastRefreshTime).TotalMinutes >= 2)
            {
                LastRefreshTime = DateTime.Now;
                VFXClientSession.WaitingForTCPStreamingConnection = false;
                VFXClientSession.WaitingForSRVStreamingConnection = false;
                DependencyService.Get<IParticularApi>().ExitApplication();
            }
            // The license refresh runs on the thread pool at most once every thirty minutes so the
            // connectivity event is not blocked.
            if ((DateTime.Now - lastRefreshTimeSyncFusionLicense).TotalMinutes >= 30)
            {
                lastRefreshTimeSyncFusionLicense = DateTime.Now;
                System.Threading.ThreadPool.QueueUserWorkItem((s) =>
                {
                    InitialDataRequests.SyncFusionLicense();
                });
            }
        }

        /// <summary>
        /// Only sets the platform theme override. The resource dictionaries are swapped by
        /// SetSelectedLanguage, which Current_RequestedThemeChanged calls with the current
        /// UserAppTheme.
        /// </summary>
        public void SetAppTheme(OSAppTheme oSAppTheme)
        {
            Current.UserAppTheme = oSAppTheme;
        }

        /// <summary>
        /// Same throttling as the Xamarin.Essentials handler above; both share the same timestamps,
        /// so either one firing starts the window for both.
        /// </summary>
        private void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            if ((DateTime.Now - LastRefreshTime).TotalMinutes >= 2)
            {
                LastRefreshTime = DateTime.Now;
                VFXClientSession.WaitingForTCPStreamingConnection = false;
                VFXClientSession.WaitingForSRVStreamingConnection = false;
                DependencyService.Get<IParticularApi>().ExitApplication();
            }
            // The thirty-minute window uses the same timestamp as the first handler, so the two
            // handlers together queue at most one license refresh per window.
            if ((DateTime.Now - lastRefreshTimeSyncFusionLicense).TotalMinutes >= 30)
            {
                lastRefreshTimeSyncFusionLicense = DateTime.Now;
                System.Threading.ThreadPool.QueueUserWorkItem((s) =>
                {
                    InitialDataRequests.SyncFusionLicense();
                });
            }
        }

        /// <summary>
        /// Reapplies the theme from UserAppTheme. A value of Unspecified is not Light, so it loads
        /// the dark set.
        /// </summary>
        private void SetDefaultData()
        {
            this.SetSelectedLanguage((OSAppTheme)Application.Current.UserAppTheme);
        }

        /// <summary>
        /// Theme is saved before loading; any value other than Light loads the dark dictionary.
        /// </summary>
        private void SetSelectedLanguage(OSAppTheme theme = OSAppTheme.Dark)
        {
            // This empty dictionary is always replaced in the switch, because both branches assign
            // a theme dictionary.
            var dictionary = new ResourceDictionary();
            SaveTheme(theme);
            switch (theme)
            {
                case OSAppTheme.Light:
                    dictionary = new style.LightTheme();
                    break;
                default:
                    dictionary = new style.DarkTheme();
                    break;
            }

            // Each key is removed before adding because Add throws on a key that already exists.
            foreach (var key in dictionary.Keys)
            {
                Resources.Remove(key);
                Resources.Add(key, dictionary[key]);
            }
        }

        /// <summary>
        /// The handler ignores e.RequestedTheme and reads UserAppTheme instead. So when
        /// UserAppTheme is Unspecified and the system switches to light, the dark set is loaded
        /// again.
        /// </summary>
        private void Current_RequestedThemeChanged(object sender, AppThemeChangedEventArgs e)
        {
            this.SetSelectedLanguage((OSAppTheme)Application.Current.UserAppTheme);
        }

        private void Current_OnTokenRefresh(object source, FirebasePushNotificationTokenEventArgs e)
        {
            System.Diagnostics.Debug.WriteLine("TOKEN REFRESHED");

            ConnectSocketServices();
        }

        /// <summary>
        /// The flag is set before the async work so the later load marks items as seen.
        /// </summary>
        private void Current_OnNotificationReceived(object source, FirebasePushNotificationDataEventArgs e)
        {
            // The try covers only the flag write and the scheduling of the task. An exception
            // thrown inside the Task.Run lambda is not caught by this catch.
            try
            {
                Pages.UserNotificationView.MarkAsSeenAfterRequestedByNotification = true;
                Task.Run(async () =>
                {
                    // The login check runs inside the background task. When no session is logged
                    // in, the flag set above stays true for a later load.
                    if (!VFXClientSession.SessionIsLogedIn())
                    {
                        System.Diagnostics.Debug.WriteLine("NOT LOGGED IN");
                        return;
                    }
                    // Waits 1.5 seconds before loading the notification content, and skips it
                    // entirely when no session is logged in.
                    await Task.Delay(1500);
                    await Pages.UserNotificationView.LoadUserNotificationContent();
                    System.Diagnostics.Debug.WriteLine("Notification data received");
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            System.Diagnostics.Debug.WriteLine("********APPSTART");
        }

        /// <summary>
        /// Non-warnings show a one-second gray toast; warnings show a five-second red toast whose
        /// Close action releases the waiting state.
        /// </summary>
        public static void ToastMSGAndroid(string msg, bool Iswarning = true)
        {
            System.Diagnostics.Debug.WriteLine("********INSIDE ToastMSGAndroid");
            // The whole toast is built and shown from a thread-pool work item, so the method
            // returns before the toast appears. Iswarning defaults to true, so a call with only a
            // message shows the red toast.
            System.Threading.ThreadPool.QueueUserWorkItem((s) =>
            {
                System.Diagnostics.Debug.WriteLine("********INSIDE THREAD QUEUE");
                string MessageForUser = msg;
                System.Diagnostics.Debug.WriteLine("********INSIDE THREAD QUEUE 2");
                if (!Iswarning)
                {
                    ToastConfig toast = new ToastConfig(MessageForUser);
                    toast.SetDuration(1000);
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    toast.SetBackgroundColor(System.Drawing.Color.Gray);
                    UserDialogs.Instance.Toast(toast);
                    System.Diagnostics.Debug.WriteLine("********TOASTSHOWING1");
                }
                else
                {
                    System.Diagnostics.Debug.WriteLine("********INSIDE THREAD QUEUE 3");
                    ToastConfig toast = new ToastConfig(MessageForUser);
                    // Tapping Close calls BaseView.RelaseWaiting; a toast that simply times out
                    // after five seconds does not make that call.
                    toast.Action(new ToastAction("Close", (x) => { GarmeNix.Pages.BaseView.RelaseWaiting(); }));
                    toast.SetDuration(5000);
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    toast.SetBackgroundColor(System.Drawing.Color.Red);
                    UserDialogs.Instance.Toast(toast);
                    System.Diagnostics.Debug.WriteLine("********TOASTSHOWING2");
                }
            });
        }

        /// <summary>
        /// Only Android shows the short gray toast; every other platform always shows the red
        /// warning toast.
        /// </summary>
        public static void ToastMSG(string msg, bool Iswarning = true, bool isInternetIssue = false)
        {
            string MessageForUser = msg;
            // Unlike ToastMSGAndroid, this runs on the calling thread with no thread-pool
            // queueing. isInternetIssue does not affect which toast is shown.
            if (Device.RuntimePlatform == Device.Android)
            {
                if (!Iswarning)
                {
                    ToastConfig toast = new ToastConfig(MessageForUser);
                    toast.SetDuration(1000);
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    toast.SetBackgroundColor(System.Drawing.Color.Gray);
                    UserDialogs.Instance.Toast(toast);
                }
                else
                {
                    ToastConfig toast = new ToastConfig(MessageForUser);
                    toast.Action(new ToastAction("Close", (x) => { GarmeNix.Pages.BaseView.RelaseWaiting(); }));
                    toast.SetDuration(5000);
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    toast.SetBackgroundColor(System.Drawing.Color.Red);
                    UserDialogs.Instance.Toast(toast);
                }
            }
            else
            {
                // On iOS and other platforms Iswarning is not checked, so ToastMSG(msg, false)
                // still shows the five-second red toast with a Close action.
                ToastConfig toast = new ToastConfig(MessageForUser);
                toast.Action(new ToastAction("Close", (x) => { GarmeNix.Pages.BaseView.RelaseWaiting(); }));
                toast.SetDuration(5000);
                toast.SetMessageTextColor(System.Drawing.Color.White);
                toast.SetBackgroundColor(System.Drawing.Color.Red);
                UserDialogs.Instance.Toast(toast);
            }
        }

        /// <summary>
        /// Each call saves one LogHistory row with the message and the local time. The captured
        /// stack trace starts with the SaveInJournal frame itself, followed by its callers.
        /// </summary>
        public static void SaveInJournal(string msg)
        {
            // The journal stores the current stack trace with the message; the save result is only
            // written to debug output.
            int result = DataBaseProvider.DataProvider.Save(new LogHistory() { Message = msg, StackTrace = new StackTrace().ToString(), Time_Stamp = DateTime.Now });
            System.Diagnostics.Debug.WriteLine("Save in Journal" + msg + result);
        }

        /// <summary>
        /// Despite the name, this only shows a toast on Android; on other platforms it does
        /// nothing.
        /// </summary>
        public static void ToastMSGiOS(string msg, bool Iswarning = true, bool isInternetIssue = true)
        {

            if (Device.RuntimePlatform == Device.Android)
            {
                if (Iswarning == false)
                {
                    ToastConfig toast = new ToastConfig(msg);
                    toast.SetDuration(1000);
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    toast.SetBackgroundColor(System.Drawing.Color.Gray);
                    UserDialogs.Instance.Toast(toast);
                }
                else
                {
                    ToastConfig toast = new ToastConfig(msg);
                    toast.Action(new ToastAction("Close", (x) => { GarmeNix.Pages.BaseView.RelaseWaiting(); }));
                    toast.SetDuration(5000);
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    toast.SetBackgroundColor(System.Drawing.Color.Red);
                    UserDialogs.Instance.Toast(toast);
                }
            }
        }

        /// <summary>
        /// This overload queues the alert on the thread pool and returns before it is shown; the
        /// two-argument overload calls the dialog directly.
        /// </summary>
        public static void AlertMSG(string msg)
        {
            System.Threading.ThreadPool.QueueUserWorkItem((s) =>
            {
                UserDialogs.Instance.Alert(msg, "Alert", "Ok");
            });

        }

        /// <summary>
        /// Arguments are title then message, but UserDialogs.Alert takes message then title, so
        /// they are passed in swapped order. This overload shows the alert synchronously on the
        /// calling thread.
        /// </summary>
        public static void AlertMSG(string title, string msg)
        {
            UserDialogs.Instance.Alert(msg, title, "Ok");
        }

        /// <summary>
        /// These three helpers forward unchanged to VFXClientSession, so calls through App and
        /// direct calls to VFXClientSession reach the same preferences.
        /// </summary>
        public static void SavePreferences(string key, string value)
        {
            VFXClientSession.SavePreferences(key, value);
        }

        public static void RemovePreferences(string key)
        {
            VFXClientSession.RemovePreferences(key);
        }

        public static void ClearPreferences()
        {
            VFXClientSession.ClearPreferences();
        }

        /// <summary>
        /// Vibration goes through the platform IParticularApi service from DependencyService.
        /// </summary>
        public static void Vibrate()
        {
            DependencyService.Get<IParticularApi>().VibrateNow();
        }

        /// <summary>
        /// With confirm, the dialog shows unless the detail stack already starts at the home page;
        /// without confirm, the main page is always replaced.
        /// </summary>
        public static void NavigateToHomePage(bool confirm)
        {
            if (confirm)
            {
                // The dialog is skipped only when the main page is a FlyoutPage1 whose detail
                // stack has Fragment_HomePage at index 0. Example: a stack of [Fragment_HomePage,
                // Quotes] means no dialog, and the method does nothing. A null main page, a login
                // page or an empty stack all show the dialog.
                if (App.Current.MainPage == null || !(App.Current.MainPage is MainContainerMasterDetailPage) || (((MainContainerMasterDetailPage)App.Current.MainPage).Detail.Navigation.NavigationStack == null)
                    || (((MainContainerMasterDetailPage)App.Current.MainPage).Detail.Navigation.NavigationStack != null && ((MainContainerMasterDetailPage)App.Current.MainPage).Detail.Navigation.NavigationStack.Count == 0)
                    || !(((MainContainerMasterDetailPage)App.Current.MainPage).Detail.Navigation.NavigationStack[0] is Views.Pages.Fragment_Pages.Home_Pages.Fragment_HomePage))
                {
                    UserDialogs.Instance.Confirm(new ConfirmConfig
                    {
                        Message = "Trading Enabled, going to home page?",
                        OkText = "YES",
                        CancelText = "NO",
                        OnAction = delegate (bool x)
                        {
                            if (x)
                            {
                                // Only YES replaces the main page. The new FlyoutPage1 gets no
                                // page argument, so its detail opens
                                // Fragment_HomePage.HomepageToNavigateTo, which is the type of the
                                // last menu selection.
                                App.Current.MainPage = new MainContainerMasterDetailPage();
                            }
                        }
                    });
                }
            }
            else
            {
                // The main page is replaced right away. The detail starts from
                // HomepageToNavigateTo for the same reason as in the confirm branch.
                App.Current.MainPage = new MainContainerMasterDetailPage();
            }

        }

        /// <summary>
        /// Non-public members are serialized too, so OnResume can rebuild the full email info from
        /// preferences.
        /// </summary>
        protected override void OnSleep()
        {
            // The order item view state is captured as JSON into the session before the email info
            // is written to preferences.
            VFXClientSession.OrderItemViewInfo = Views.Pages.Fragment_Pages.Home_Pages.OrderCreationMethodsListView.GetJsonSerializedOrderItemViewInfo();
            VFXClientSession.SavePreferences("VFXSessionEmailInfo", JsonConvert.SerializeObject(VFXClientSession.VFXSessionEmailInfo, Formatting.None, new JsonSerializerSettings { ContractResolver = new DefaultContractResolver() { DefaultMembersSearchFlags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance } }));
        }

        /// <summary>
        /// Only the email info is read back. OrderItemViewInfo, captured in OnSleep, is not
        /// restored here.
        /// </summary>
        protected override void OnResume()
        {
            // A missing preference deserializes to null and overwrites the session value.
            VFXClientSession.VFXSessionEmailInfo = JsonConvert.DeserializeObject<SessionEmailInfo>(VFXClientSession.ReadPreferences("VFXSessionEmailInfo"));
        }

        /// <summary>
        /// Closes the UserDialogs loading indicator.
        /// </summary>
        public static void HideWaiting()
        {
            UserDialogs.Instance.HideLoading();
        }

        public static bool waitinghide;
    }

    // XAML page class
    public partial class FlyoutPage1 : FlyoutPage
    {
        /// <summary>
        /// When home is null, the detail page is created from the type stored in
        /// HomepageToNavigateTo through its parameterless constructor. Activator.CreateInstance
        /// throws if that type is null.
        /// </summary>
        public FlyoutPage1(Page home = null)
        {
            // Initialize the UI controls
            InitializeComponent();

            // Bind an etailsPage to the flyout menu.
            // The information on the page is updated when an item is selected from the menu.
            Detail = new NavigationPage(home ?? (Page)Activator.CreateInstance(Views.Pages.Fragment_Pages.Home_Pages.Fragment_HomePage.HomepageToNavigateTo));

            // The handler is attached after Detail is set, so it first runs when the flyout is
            // opened or closed after construction.
            this.IsPresentedChanged += FlyoutPage_IsPresentedChanged;
        }

        bool mainselectd;

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// Event handler for when the selection is change in the MasterView.
        /// </summary>
        void ListView_SelectionChanged(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            // We'll be dealing with the first index of the selected items collection.
            FlyoutPage1FlyoutMenuItem selectedItem = e.AddedItems[0] as FlyoutPage1FlyoutMenuItem;
            // The first added item is read before this check, so an empty selection throws here
            // rather than returning.
            if (selectedItem == null)
                return;

            // Instantiate a new Page based on the type defined for 
            // the selected item in the Master View/menu.
            Page newPage = (Page)Activator.CreateInstance(selectedItem.TargetType);

            // Assign the new page as the Detail/content to be displayed.
            Views.Pages.Fragment_Pages.Home_Pages.Fragment_HomePage.HomepageToNavigateTo = selectedItem.TargetType;
            // HomepageToNavigateTo is set before the detail is replaced. Any later FlyoutPage1
            // built without a page, for example through NavigateToHomePage, opens this selected
            // type instead of the home page.
            Detail = new NavigationPage(newPage);

            // Set the IsPresented property to 
            // close the flyout and display the content.
            IsPresented = false;
        }

        /// <summary>
        /// Called when the flyout is displayed or leaving view.
        /// </summary>
        void FlyoutPage_IsPresentedChanged(object sender, EventArgs e)
        {
            // The layout code runs only on Android, and only while a main page exists to read
            // sizes from.
            if (Application.Current.MainPage != null)
                if (Device.RuntimePlatform == Device.Android)
                {
                    if (IsPresented)
                    {
                        // In both branches the menu list height is set to the screen height from
                        // the platform service, so the list fills the flyout whether it is opening
                        // or closing.
                        int height =
                            DependencyService.Get<IParticularApi>().GetScreenHeight();
                        MenuListView.HeightRequest = height;
                    }
                    else
                    {
                        // This branch only runs when the flyout is closed, so width is always the
                        // full main page width.
                        double width = IsPresented
                            ? Application.Current.MainPage.Width - 120
                            : Application.Current.MainPage.Width;

                        // Relayout only when the width changed, to avoid a redundant layout pass.
                        if (width != Detail.Width)
                            Detail.Layout(new Rectangle(0, 0, width, Application.Current.MainPage.Height));

                        int height =
                            DependencyService.Get<IParticularApi>().GetScreenHeight();
                        MenuListView.HeightRequest = height;
                    }
                }
        }

    }

    // View model for the Flyoutpage's Master view
    public class FlyoutPage1FlyoutViewModel : INotifyPropertyChanged, INotifyCollectionChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the caller's property name, so MailBadge's setter raises a
        /// change for "MailBadge". The subscription in the constructor passes "MenuItems"
        /// explicitly.
        /// </summary>
        void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        // Represents the Flyout's collection.
        ObservableCollection<FlyoutPage1FlyoutMenuItem> menuItemsCollection;
        /// <summary>
        /// Read only when SetFlyoutItems builds the Mail Inbox item, so a new value appears on that
        /// item only after the menu is rebuilt.
        /// </summary>
        string _mailBadge;
        /// <summary>
        /// The setter raises no change notification. The account summary subscription calls
        /// OnPropertyChanged(nameof(MenuItems)) itself after the rebuild so that bindings pick up
        /// the new collection.
        /// </summary>
        public ObservableCollection<FlyoutPage1FlyoutMenuItem> MenuItems
        {
            get => menuItemsCollection;
            set
            {
                if (menuItemsCollection != value)
                    menuItemsCollection = value;
            }
        }

        /// <summary>
        /// Created as Command&lt;int&gt;, so the bound parameter must convert to an int menu index
        /// before NavigationAsync runs.
        /// </summary>
        public Command NavigateCommand { get; }

        /// <summary>
        /// Every exception from logout or navigation is caught and only its stack trace goes to
        /// debug output. A failed navigation therefore leaves the current page in place with no
        /// message.
        /// </summary>
        public void NavigationAsync(int index)
        {
            try
            {
                // The Logout menu item (17) returns to the login page; any other index
                // is cast to the menu enum.
                if (index == (int)GarmeNix.MasterPage.MenuItemTypeEnum.Logout)
                {
                    // Logout on the TCP client runs on the calling thread before the page swap.
                    // The swap is posted to the main thread, and the new login page gets null
                    // instead of the App instance.
                    App.TcpClient.Logout();
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Application.Current.MainPage = new LoginViewPage(null);
                    });
                }
                else
                {
                    // Any other int, including 16 or a value beyond 17, converts to
                    // MenuItemTypeEnum without error. What happens next depends on
                    // NavigateToMasterPage.
                    vfxvm.MainMenuVM.NavigateToMasterPage(new GarmeNix.MasterPage.MenuAppPages() { Index = (GarmeNix.MasterPage.MenuItemTypeEnum)index });
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
        }

        public Command ManageUserCommand { get; }

        /// <summary>
        /// Pushes the credentials page on the detail stack with animation, and only after the push
        /// completes clears ActivityItemContainerViewModel.MenuStatus.
        /// </summary>
        public void ManageUserClicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                Page contentPage = Application.Current.MainPage;
                // Assumes the main page is a MasterDetailPage; any other page type throws on the
                // cast.
                await ((MasterDetailPage)contentPage).Detail.Navigation.PushAsync(new EditCredentials(), true);
                GarmeNix.ViewModels.Process_VMs.Balance_VMs.ActivityItemContainerViewModel.MenuStatus = false;
            });

        }

        public Command LogoutCommand { get; }

        /// <summary>
        /// MenuStatus is cleared only after Navigate_LogoutAsync completes. If that call throws,
        /// the flag keeps its earlier value.
        /// </summary>
        public void LogoutClicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await vfxvm.MainMenuVM.Navigate_LogoutAsync();
                GarmeNix.ViewModels.Process_VMs.Balance_VMs.ActivityItemContainerViewModel.MenuStatus = false;
            });

        }

        public GarmeNix.Responses.Server SelectedServer;
        public string username, Password;
        public GarmeNix.ViewModels.LoginViewModel LoginViewModel;
        bool mainselectd;

        /// <summary>
        /// Commands are created before the first menu build. Each "GetAccountSummary" message from
        /// a ClientSession rebuilds the whole list with new item objects, so a badge set directly
        /// on an old item is lost. Example: an Alerts badge changed to "3" returns to "0" after the
        /// next summary.
        /// </summary>
        public FlyoutPage1FlyoutViewModel()
        {
            NavigateCommand = new Command<int>(NavigationAsync);
            ManageUserCommand = new Command(ManageUserClicked);
            LogoutCommand = new Command(LogoutClicked);
            SetFlyoutItems();
            // The Process entry's badge is the margin of the account summary, which may come after the menu.
            MessagingCenter.Subscribe<ClientSession>(this, "GetAccountSummary", s => { SetFlyoutItems(); OnPropertyChanged(nameof(MenuItems)); });
        }

        /// <summary>
        /// Each call replaces the collection with new items and all of them are Visible. The
        /// Process badge is empty while App.AccountEquity is null.
        /// </summary>
        public void SetFlyoutItems()
        {
            // Indexes are not in list order; 13 sits between 7 and 8, and there is no 16.
            MenuItems = new ObservableCollection<FlyoutPage1FlyoutMenuItem>
            {
                new FlyoutPage1FlyoutMenuItem()
                {
                    Index=1,
                    Name = "Home Page",
                    Image = "ic_HomePage.png",
                    Visible= true,
                },
                new FlyoutPage1FlyoutMenuItem()
                {
                    Index=2,
                    Name = "Quote",
                    Image = "ic_quotes.png",
                    Visible= true
                },new FlyoutPage1FlyoutMenuItem()
                {
                    Index=3,
                    Name = "Charts",
                    Image = "ic_chart_symbol.png",
                    Visible= true
                },new FlyoutPage1FlyoutMenuItem()
                {
                    Index=4,
                    Name = "Process",
                    Image = "ic_process.png",
                    Visible= true,
                    Badge= App.AccountEquity!=null ? (App.AccountEquity.Margins) : ""
                },new FlyoutPage1FlyoutMenuItem()
                {
                    Index=5,
                    Name = "News",
                    Image = "ic_content.png",
                    Visible= true
                },new FlyoutPage1FlyoutMenuItem()
                {
                    Index=6,
                    Name = "Alerts",
                    Image = "ic_alert.png",
                    Visible= true,
                    Badge= "0"
                },new FlyoutPage1FlyoutMenuItem()
                {
                    Index=7,
                    Name = "Mail Inbox",
                    Image = "ic_letter.png",
                    Visible= true,
                    Badge = _mailBadge
                },new FlyoutPage1FlyoutMenuItem
                {
                    Index=13,
                    Name = "Notification",
                    Image = "ic_notification.png",
                    Visible= true
                },
                new FlyoutPage1FlyoutMenuItem
                {
                    Index=8,
                    Name = "Journal",
                    Image = "ic_content.png",
                    Visible= true
                },
                new FlyoutPage1FlyoutMenuItem()
                {
                    Index=9,
                    Name = "Alert Logs",
                    Image = "ic_alert_logsicon.png",
                    Visible= true
                },new FlyoutPage1FlyoutMenuItem()
                {
                    Index=10,
                    Name = "Balance Summary",
                    Image = "ic_balance_summary.png",
                    Visible= true
                },new FlyoutPage1FlyoutMenuItem()
                {
                    Index=11,
                    Name = "OneClick Settings",
                    Image = "ic_settings.png",
                    Visible= true
                },new FlyoutPage1FlyoutMenuItem
                {
                    Index=12,
                    Name = "Reports",
                    Image = "ic_report.png",
                    Visible= true
                },
                new FlyoutPage1FlyoutMenuItem()
                {
                    Index=14,
                    Name = "About",
                    Image = "ic_about.png",
                    Visible= true
                },
                new FlyoutPage1FlyoutMenuItem()
                {
                    Index=15,
                    Name = "FAQ",
                    Image = "ic_faq.png",
                    Visible= true
                },new FlyoutPage1FlyoutMenuItem()
                {Index=17,
                    Name = "Logout",
                    Image = "ic_logout.png",
                    Visible= true
                }
            };
        }

        /// <summary>
        /// The setter raises a change for MailBadge but does not touch the Mail Inbox item's Badge.
        /// The item shows the new value only after SetFlyoutItems runs again.
        /// </summary>
        public string MailBadge
        {
            get
            {
                return _mailBadge;
            }
            set
            {
                _mailBadge = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Only Badge and Visible raise change notifications. Name, Image and Index change silently, so
    /// bindings to them do not update after an item is created.
    /// </summary>
    public class FlyoutPage1FlyoutMenuItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Read by ListView_SelectionChanged to create the detail page, and also stored as the next
        /// default page type.
        /// </summary>
        public Type TargetType { get; set; }

        string name, image;
        int index;
        string _badge;
        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                    name = value;
            }
        }

        public string Image
        {
            get
            {
                return image;
            }
            set
            {
                if (image != value)
                    image = value;
            }
        }

        public int Index
        {
            get => index;
            set
            {
                // An int is never null, so this check always passes and the value is always set.
                if (index != null)
                    index = value;
            }
        }

        /// <summary>
        /// A notification is raised on every set, even when the value does not change.
        /// </summary>
        public string Badge
        {
            get
            {
                return _badge;
            }
            set
            {
                _badge = value;
                OnPropertyChanged();
            }
        }

        bool _Visible;
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
