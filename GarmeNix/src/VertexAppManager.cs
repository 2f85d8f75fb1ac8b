/*
 * Keeps one lazily created, process-wide object that acts as a shared store of app state:
 * navigation, the database connection, server and client objects, the selected account, view-model
 * and page references, the current user and language, and reload flags. Because the constructor is
 * private and wrapped in Lazy, Instance is the only way to obtain the object, and it is built on
 * first access. Most properties only store into a backing field; some are write-only, and others
 * pair a public getter with an internal setter, so only this assembly can replace those values.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using GarmeNix.Views;
using GarmeNix.Views.AddTradesPage;
using GarmeNix.Views.MailDetailsPage;
using GarmeNix.Views.Popups;
using GarmeNix;
using GarmeNix.ViewsModels;

namespace GarmeNix
{
    public sealed class VertexAppManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Lazy&lt;T&gt; built with only a factory uses thread-safe execution-and-publication mode,
        /// so if several threads read Instance at once, the factory runs once and they all get the
        /// same object.
        /// </summary>
        static readonly Lazy<VertexAppManager> lazy =
        new Lazy<VertexAppManager>(() => new VertexAppManager());

        /// <summary>
        /// The first read creates the object; every later read returns that same object.
        /// </summary>
        public static VertexAppManager Instance => lazy.Value;

        /// <summary>
        /// Navigation can be read from anywhere but set only inside this assembly; it is null until
        /// something assigns it.
        /// </summary>
        INavigation? _navigation; public INavigation? Navigation { get => _navigation; internal set => _navigation = value; }
        SqliteDB? _dbConn;
        /// <summary>
        /// DBConn is null until set, so code that reads it early gets null and must check for that
        /// before use.
        /// </summary>
        public SqliteDB? DBConn
        {
            get
            {
                return _dbConn;
            }
            internal set
            {
                _dbConn = value;
            }
        }
        /// <summary>
        /// SelectedServer, Servers and most of the members below have a setter but no getter, so
        /// outside code can store these objects but only this class can read them.
        /// </summary>
        Server? _selectedServer; public Server? SelectedServer { set => _selectedServer = value; }
        Servers? _servers; public Servers? Servers { set => _servers = value; }
      
        /// <summary>
        /// The property named ClientService has type ClientSession, while ClientDemoService has
        /// type ClientService, so match the object type to the property when assigning.
        /// </summary>
        ClientSession? _clientService; public ClientSession? ClientService { set => _clientService = value; }
        ClientService? _clientDemoService; public ClientService? ClientDemoService { set => _clientDemoService = value; }
      
      
        Buffers? _dataBuffer; public Buffers? DataBuffer { set => _dataBuffer = value; }
        /// <summary>
        /// SelectedAccount holds 0 until it is assigned.
        /// </summary>
        long _selectedAccount; public long SelectedAccount { set => _selectedAccount = value; }
        HistoryPageViewModel? _historyPageViewModel;
        public HistoryPageViewModel? HistoryPageViewModel { set => _historyPageViewModel = value; }
        QuoteViewModel? _quoteViewModel; public QuoteViewModel? QuoteViewModel { set => _quoteViewModel = value; }
       
        CartViewModel? _cartViewModel; public CartViewModel? CartViewModel { set => _cartViewModel = value; }
        SettingViewModel? _settingViewModel; public SettingViewModel? SettingViewModel { set => _settingViewModel = value; }
        NetTradeViewModel? _netTradeViewModel; public NetTradeViewModel? NetTradeViewModel { set => _netTradeViewModel = value; }
        TradeViewModel? _tradeViewModel; public TradeViewModel? TradeViewModel { set => _tradeViewModel = value; }
  
        /// <summary>
        /// LoginViewModel is one of the view-model references readable from outside; only this
        /// assembly can replace it.
        /// </summary>
        LoginViewModel? _loginViewModel; public LoginViewModel? LoginViewModel { get => _loginViewModel; internal set => _loginViewModel = value; }

        FlyoutPage1FlyoutViewModel? _flyoutPage1FlyoutViewModel; public FlyoutPage1FlyoutViewModel? FlyoutPage1FlyoutViewModel { set => _flyoutPage1FlyoutViewModel = value; }
        UsersViewModel? _usersViewModel; public UsersViewModel? UsersViewModel { set => _usersViewModel = value; }
      
 
        JournalViewModel? _journalViewModel; public JournalViewModel? JournalViewModel { set => _journalViewModel = value; }
       
        MailViewModel? _mailViewModel; public MailViewModel? MailViewModel { set => _mailViewModel = value; }
     
        NewsViewModel? _newsViewModel; public NewsViewModel? NewsViewModel { set => _newsViewModel = value; }
        TreeViewModel? _treeViewModel; public TreeViewModel? TreeViewModel { set => _treeViewModel = value; }
        AlertsViewModel? _alertsViewModel; public AlertsViewModel? AlertsViewModel { set => _alertsViewModel = value; }
        AddTradesViewModel? _newTradeViewModel; public AddTradesViewModel? NewTradeViewModel { set => _newTradeViewModel = value; }
     
   
   
        /// <summary>
        /// Pages assigned here are held by a long-lived singleton, so each stays reachable until it
        /// is overwritten with another value or null.
        /// </summary>
        UsersPage? _usersPage; public UsersPage? UsersPage { set => _usersPage = value; }
        
        NetTradeView? _netTradePage; public NetTradeView? NetTradePage { set => _netTradePage = value; }
        
        TradeView? _tradePage; public TradeView? TradePage { set => _tradePage = value; }
      
        HistoryView? _historyPage; public HistoryView? HistoryPage { set => _historyPage = value; }
      
     
      
        FlyoutPage1Flyout? _flyoutPage1Flyout; public FlyoutPage1Flyout? FlyoutPage1Flyout { set => _flyoutPage1Flyout = value; }

        FlyoutPage1? _flyoutPage1; public FlyoutPage1? FlyoutPage1 { set => _flyoutPage1 = value; }


        #region General
        /// <summary>
        /// Only the Lazy factory inside this class can call this private constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private VertexAppManager() { }

        QuoteView? _quotePage; public QuoteView? QuotePage { set => _quotePage = value; }

        WebChartPage? _webChartPage; public WebChartPage? WebChartPage { set => _webChartPage = value; }

        bool _isCartVisible; public bool IsCartVisible { set => _isCartVisible = value; }
        MainPage? _mainPage; 
        /// <summary>
        /// MainPage is readable everywhere but settable only within this assembly; it is null until
        /// assigned.
        /// </summary>
        public MainPage? MainPage { 
            get
            {
                return _mainPage;
            }
            internal set
            {
                _mainPage = value;
            }
        }

        JournalPage? _journalPage; public JournalPage? JournalPage { get => _journalPage; internal set => _journalPage = value; }
       
        MailPage? _mailPage; public MailPage? MailPage { get => _mailPage; internal set => _mailPage = value; }
        
        NewsPage? _newsPage; public NewsPage? NewsPage { get => _newsPage; internal set => _newsPage = value; }
        
        TreePage? _treePage; public TreePage? TreePage { get => _treePage; internal set => _treePage = value; }
        AlertsPage? _alertsPage; public AlertsPage? AlertsPage { get => _alertsPage; internal set => _alertsPage = value; }
        /// <summary>
        /// firstLaunch is a plain internal field, false by default, with no change notification.
        /// </summary>
        internal bool firstLaunch;
        UserInfo? _currentUserData; public UserInfo? CurrentUserData { get => _currentUserData; internal set => _currentUserData = value; }
        /// <summary>
        /// SelectedLanguage stays null until the assembly sets it.
        /// </summary>
        string? _selectedLanguage; public string? SelectedLanguage { get => _selectedLanguage; internal set => _selectedLanguage = value; }
        /// <summary>
        /// This flag and the reload flags below only assign their backing field and never call
        /// OnPropertyChanged, so changing one raises no event and readers must check the value
        /// themselves.
        /// </summary>
        bool _langChanged; public bool LangChanged { get => _langChanged; internal set => _langChanged = value; }
        bool _reloadHistory; public bool ReloadHistory { get => _reloadHistory; internal set => _reloadHistory = value; }
        bool _reloadTrade; public bool ReloadTrade { get => _reloadTrade; internal set => _reloadTrade = value; }
        bool _reloadNetTrade; public bool ReloadNetTrade { get => _reloadNetTrade; internal set => _reloadNetTrade = value; }
        bool _reloadMW; public bool ReloadMW { get => _reloadMW; internal set => _reloadMW = value; }
        bool _reloadChart; public bool ReloadChart { get => _reloadChart; internal set => _reloadChart = value; }
        
        bool _infoboxFocused; public bool InfoboxFocused { get => _infoboxFocused; internal set => _infoboxFocused = value; }
        
        #endregion

        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// Backing delegate for PropertyChanged; add and remove combine handlers into it and take
        /// them out with += and -=, and removing a handler that was never added leaves it
        /// unchanged.
        /// </summary>
        PropertyChangedEventHandler? _propertyChanged;

        public event PropertyChangedEventHandler? PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                _propertyChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                _propertyChanged -= value;
            }
        }

        /// <summary>
        /// The class implements only INotifyPropertyChanged, so CollectionChanged can be reached
        /// through this type but not through the INotifyCollectionChanged interface.
        /// </summary>
        System.Collections.Specialized.NotifyCollectionChangedEventHandler? _collectionChanged;

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler? CollectionChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                _collectionChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                _collectionChanged -= value;
            }
        }

        /// <summary>
        /// CallerMemberName fills propertyName when the argument is left out; for example, a call
        /// made inside the ReloadMW setter with no argument passes "ReloadMW".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
        }

        #endregion

        #region Methods
		
		#region Errors collector
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void TrackError(Exception ex)
        {
        }
		#endregion
       
        #endregion
        /// <summary>
        /// Because lazy is static readonly, nothing in this method can make Instance hand out a new
        /// object; later reads still return the same one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void KillInstance()
        {
        }
    }
}
