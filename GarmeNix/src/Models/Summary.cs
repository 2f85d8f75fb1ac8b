/*
 * Holds one account summary for display, with raw decimal figures beside string properties that
 * carry their display text. Some label properties return fixed text, while others are settable so
 * that one screen slot can show either of two figures. Setting SelectedAccount raises the static
 * SelectedAccountChanged event, which every Summary shares, with the instance passed as sender.
 * Only the account panel properties raise PropertyChanged. ClearData puts display strings back to
 * dashes and hides labels, and it leaves most raw figures and the panel state as they were.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using GarmeNix.Responses;

namespace GarmeNix.Models
{
    /// <summary>
    /// Account summary shown on screen; decimal figures hold raw values and the matching Formatted
    /// strings hold display text.
    /// </summary>
    public class Summary : INotifyPropertyChanged
    {
        //! Event Handler And OnAction
        public static event EventHandler SelectedAccountChanged;

        /// <summary>
        /// Passes this instance as sender, so a handler attached to the shared static event tells
        /// summaries apart by sender. A derived class that overrides this without calling the base
        /// stops the event for its instances.
        /// </summary>
        public virtual void OnSelectedAccountChanged(EventArgs e)
        {
            // The null-conditional call makes raising the event with no subscribers a no-op rather
            // than a NullReferenceException.
            SelectedAccountChanged?.Invoke(this, e);
        }

        //! Private Variables
        private bool _isExpaneded;
        /// <summary>
        /// String fields start as "-" so an unloaded summary shows a dash rather than an empty
        /// value; labels start empty.
        /// </summary>
        private string _EquityOrCashLabel = "";
        private bool _LabelsVisibility;
        private bool _margin;
        private bool _Physical;
        private string _EquityOrCash = "-";
        private string _FreeMarginOrassetsValueLabel = "";
        private string _FreeMarginOrassetsValue = "-";
        private string _FormattedBalance = "-";
        private string formattedFloatingPL = "-";
        /// <summary>
        /// Colour of the floating P/L text, black until a value sets it.
        /// </summary>
        private Color _FLColor = Color.Black;
        private string usedMargin = "-";
        /// <summary>
        /// Internal, so only code in this assembly can set the account type.
        /// </summary>
        internal int AccountType;
        /// <summary>
        /// These fields have no initializer and start null, so FormattedEquity, FormattedCash and
        /// the other properties over them return null rather than a dash until they are assigned or
        /// ClearData runs. _AccountId and _selectedAccount also start null.
        /// </summary>
        private string formattedUsedMargin;
        private string formattedmarginLevel;
        private string formattedequity;
        private string Formattedcash;
        private string _AccountId;
        private string formattedcredit;
        private string formattedCommission;
        private string formattedfreeMargin;
        private Account _selectedAccount;
        private string formattedAssetsValue;
        private string formattedHoldingValue;

        //! Constructor
        public Summary()
        {
        }

        //! Properties
        public Account SelectedAccount
        {
            get
            {
                return this._selectedAccount;
            }
            set
            {
                // The event fires on every assignment, including null or the same account again,
                // because no equality check comes before it.
                this._selectedAccount = value;
                OnSelectedAccountChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Plain field-backed flag that raises no notification; ClearData resets it to false.
        /// </summary>
        public bool isExpaneded
        {
            get
            {
                return this._isExpaneded;
            }
            set
            {
                this._isExpaneded = value;
            }
        }

        /// <summary>
        /// Has an empty body, so calling it changes nothing.
        /// </summary>
        public void SetValues()
        {
        }

        /// <summary>
        /// Fixed-text labels have only getters, so they can be read but never set; the settable
        /// label pairs below carry the text that changes with the account.
        /// </summary>
        public string BalanceLabel
        {
            get 
            {
                return "Balance";
            }
        }

        public string PLLabel
        {
            get
            {
                return "P/L (Floating)";
            }
        }

        /// <summary>
        /// Label and value pairs below have no fixed text because one screen slot shows either
        /// equity or cash, and either free margin or assets value.
        /// </summary>
        public string EquityOrCashLabel
        {
            get
            {
                return this._EquityOrCashLabel;
            }
            set
            {
                this._EquityOrCashLabel = value;
            }
        }
        
        /// <summary>
        /// Raises no notification on change; ClearData sets it back to false.
        /// </summary>
        public bool LabelsVisibility
        {
            get
            {
                return this._LabelsVisibility;
            }
            set
            {
                this._LabelsVisibility = value;
            }
        }

        /// <summary>
        /// Margin and Physical are plain flags: nothing in this class reads them, and ClearData
        /// leaves both unchanged.
        /// </summary>
        public bool Margin
        {
            get
            {
                return this._margin;
            }
            set
            {
                this._margin = value;
            }
        }

        public bool Physical
        {
            get
            {
                return this._Physical;
            }
            set
            {
                this._Physical = value;
            }
        }

        /// <summary>
        /// The setter stores the text exactly as given, with no formatting; ClearData puts the dash
        /// back.
        /// </summary>
        public string EquityOrCash
        {
            get
            {
                return this._EquityOrCash;
            }
            set
            {
                this._EquityOrCash = value;
            }
        }

        public string FreeMarginOrassetsValueLabel
        {
            get
            {
                return this._FreeMarginOrassetsValueLabel;
            }
            set
            {
                this._FreeMarginOrassetsValueLabel = value;
            }
        }

        public string FreeMarginOrassetsValue
        {
            get
            {
                return this._FreeMarginOrassetsValue;
            }
            set
            {
                this._FreeMarginOrassetsValue = value;
            }
        }

        public string HoldingValueLabel
        {
            get
            {
                return "Holding Value";
            }
        }

        public string AccountIDLabel
        {
            get
            {
                return "Account ID";
            }
        }

        public string CreditLabel
        {
            get
            {
                return "Credit";
            }
        }

        //! Other Properties
        public decimal Balance { get; set; }
        /// <summary>
        /// Apart from the account panel properties, setters from here down raise no
        /// PropertyChanged, so a bound view sees a new value only when it reads the property again.
        /// </summary>
        public string FormattedBalance
        {
            get
            {
                return this._FormattedBalance;
            }
            set
            {
                this._FormattedBalance = value;
            }
        }
        /// <summary>
        /// FloatingPL is the raw figure and FormattedFloatingPL its display text. Nothing here
        /// keeps the two in step, so each one must be set on its own.
        /// </summary>
        public decimal FloatingPL { get; set; }
        public string FormattedFloatingPL
        {
            get
            {
                return this.formattedFloatingPL;
            }
            set
            {
                this.formattedFloatingPL = value;
            }
        }

        /// <summary>
        /// This is System.Drawing.Color. ClearData does not reset it, so after a clear the last
        /// colour stays while the text goes back to a dash.
        /// </summary>
        public Color FLColor
        {
            get
            {
                return this._FLColor;
            }
            set
            {
                this._FLColor = value;
            }
        }

        /// <summary>
        /// UsedMargin starts as a dash while FormattedUsedMargin starts null; ClearData sets both
        /// to a dash.
        /// </summary>
        public string UsedMargin
        {
            get
            {
                return this.usedMargin;
            }
            set
            {
                this.usedMargin = value;
            }
        }

        /// <summary>
        /// Aggregated Required Margin
        /// </summary>
        public decimal ReqMargin { get; set; }

        /// <summary>
        /// Aggregate Trading Profit/Loss
        /// </summary>
        public decimal TradingPL { get; set; }

        /// <summary>
        /// Aggregated Effective Margin
        /// </summary>
        public decimal EffMargin { get; internal set; }

        /// <summary>
        /// Total Trading Profit/Loss
        /// </summary>
        public decimal TotalTradingPL { get; internal set; }

        /// <summary>
        /// Aggregated Leverage-Effected Directional Posse
        /// </summary>
        public decimal led { get; internal set; }

        /// <summary>
        /// Has an empty body; MarginLevel and FormattedMarginLevel keep whatever was last assigned.
        /// </summary>
        internal void CalculateMarginLevel()
        {
        }

        public string FormattedUsedMargin
        {
            get
            {
                return this.formattedUsedMargin;
            }
            set
            {
                this.formattedUsedMargin = value;
            }
        }

        /// <summary>
        /// Plain auto-property that starts at 0 and holds whatever was last assigned; no code here
        /// derives it from the margin figures.
        /// </summary>
        public decimal MarginLevel { get; set; }
        /// <summary>
        /// Auto-property with no backing default, so it is null until set, unlike the dashed
        /// fields.
        /// </summary>
        public string FormattedMarginLevel { get; set; }
        public decimal NetProfit { get; set; }
        public decimal Equity { get; set; }
        public string FormattedEquity
        {
            get
            {
                return this.formattedequity;
            }
            set
            {
                this.formattedequity = value;
            }
        }

        public decimal Cash { get; set; }
        public string FormattedCash
        {
            get
            {
                return this.Formattedcash;
            }
            set
            {
                this.Formattedcash = value;
            }
        }
        /// <summary>
        /// ClearData does not reset AccountId, so it keeps the last id even after SelectedAccount
        /// becomes null.
        /// </summary>
        public string AccountId
        {
            get
            {
                return this._AccountId;
            }
            set
            {
                this._AccountId = value;
            }
        }
        public decimal Credit { get; set; }
        public string FormattedCredit
        {
            get
            {
                return this.formattedcredit;
            }
            set
            {
                this.formattedcredit = value;
            }
        }
        public decimal Commission { get; set; }
        public string FormattedCommission
        {
            get
            {
                return this.formattedCommission;
            }
            set
            {
                this.formattedCommission = value;
            }
        }

        /// <summary>
        /// Interest, Deposit and PrevMargin have no display text, and nothing in this class reads
        /// or writes them.
        /// </summary>
        public decimal Interest { get; set; }

        public decimal Deposit { get; set; }

        public decimal PrevMargin { get; set; }

        public decimal FreeMargin { get; set; }
        public string FormattedFreeMargin
        {
            get
            {
                return this.formattedfreeMargin;
            }
            set
            {
                this.formattedfreeMargin = value;
            }
        }

        /// <summary>
        /// Nothing here links AssetsValue or FormattedAssetsValue to the FreeMarginOrassetsValue
        /// slot, so each must be set on its own.
        /// </summary>
        public decimal AssetsValue { get; set; }

        public string FormattedAssetsValue
        {
            get
            {
                return this.formattedAssetsValue;
            }
            set
            {
                this.formattedAssetsValue = value;
            }
        }

        public decimal HoldingValue { get; set; }
        public string FormattedHoldingValue
        {
            get
            {
                return this.formattedHoldingValue;
            }
            set
            {
                this.formattedHoldingValue = value;
            }
        }

        //! Account panel: the holder's data and which parts of the panel show
        private PersonalArea personalArea;
        /// <summary>
        /// The properties over these fields raise PropertyChanged, unlike the figures above, and
        /// ClearData resets none of them.
        /// </summary>
        private bool isVisiblePersonalData;
        private bool isVisibleMarginCall;
        private bool isVisibleStopOut;
        private bool isVisibleDemoAccount;
        private bool isVisibleAccounts;

        public PersonalArea PersonalArea
        {
            get => personalArea;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            // CallerMemberName supplies "PersonalArea" as the property name.
            set { personalArea = value; OnPropertyChanged(); }
        }

        public bool IsVisiblePersonalData
        {
            get => isVisiblePersonalData;
            set { isVisiblePersonalData = value; OnPropertyChanged(); }
        }

        public bool IsVisibleMarginCall
        {
            get => isVisibleMarginCall;
            set { isVisibleMarginCall = value; OnPropertyChanged(); }
        }

        public bool IsVisibleStopOut
        {
            get => isVisibleStopOut;
            set { isVisibleStopOut = value; OnPropertyChanged(); }
        }

        public bool IsVisibleDemoAccount
        {
            get => isVisibleDemoAccount;
            set { isVisibleDemoAccount = value; OnPropertyChanged(); }
        }

        public bool IsVisibleAccounts
        {
            get => isVisibleAccounts;
            set { isVisibleAccounts = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Empty body; none of the decimal figures are recalculated here.
        /// </summary>
        internal void CalculateValues()
        {
        }

        internal void calculateSummary()
        {
        }

        //! Event and onAction
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the IsVisibleStopOut setter
        /// passes "IsVisibleStopOut"; passing an explicit argument overrides it.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Builds new event args on each call; when there are no subscribers, nothing happens.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        //! clear all data
        internal void ClearData()
        {
            // Runs before the resets below, so SelectedAccountChanged handlers still see the old
            // formatted figures and labels while the event fires.
            this.SelectedAccount = null;
            this.isExpaneded = false;
            // Both branches set zero, so ReqMargin ends at 0 whatever its sign.
            if (this.ReqMargin > 0M)
            {
                this.ReqMargin = 0M;
            }
            else
            {
                this.ReqMargin = 0M;
            }
            // Only ReqMargin and TradingPL among the decimal figures are reset; Balance, Equity
            // and the rest keep old values.
            this.TradingPL = 0M;
            // Labels go back to empty text and values to a dash, the same as the field
            // initializers at construction.
            this.EquityOrCashLabel = "";
                this.EquityOrCash = "-";
                this.FreeMarginOrassetsValueLabel = "";
                this.FreeMarginOrassetsValue = "-";
                this.FormattedBalance = "-";
                this.FormattedFloatingPL = "-";
                // From FormattedBalance down, every Formatted string property is set to a dash.
                // The ones that start null read as a dash after the first clear.
                this.FormattedCash = "-";
                this.FormattedCommission = "-";
                this.FormattedCredit = "-";
                this.FormattedEquity = "-";
                this.FormattedFreeMargin = "-";
                this.FormattedUsedMargin = "-";
                // Also gives FormattedMarginLevel a dash, which its null default lacks.
                this.FormattedMarginLevel = "-";
                this.UsedMargin = "-";
            this.FormattedAssetsValue = "-";
            this.FormattedHoldingValue = "-";
            // None of the resets in this method raise PropertyChanged; only the SelectedAccount
            // assignment above raises an event.
            this.LabelsVisibility = false;
        }
    }
}
