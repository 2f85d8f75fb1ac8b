/*
 * Drives the partial-close screen for one open position: live ask and bid prices, the allowed
 * amount range, and confirming the close. FillData must run first. It stores the position, sets
 * IsBuy and IsSell from the position's type and defaults Amount to the original amount. When the
 * position has a symbol, it also builds the helper text and subscribes to that symbol's price
 * changes. CloseButtonCommand runs CloseButtonClicked, which settles the amount, asks for
 * confirmation, sends the buy- or sell-side close request and then updates pages in the current
 * navigation stack.
 */
using System;
using System.Threading.Tasks;
using GarmeNix.Responses;
using GarmeNix.ViewModels;
using System.Windows.Input;
using System.Globalization;
using GarmeNix.Services;
using GarmeNix.Views;
using Xamarin.Forms;
using System.ComponentModel;
using GarmeNix.Common;
using Acr.UserDialogs;
using Syncfusion.SfNumericTextBox.XForms;

namespace GarmeNix.ViewsModels
{
	public class PartialCloseViewModel : PositionDetailsViewModel
	{
		private OpenPosition _OpenPosition;
		private string _ButtonDesc;
		private string _AskPrice;
		private string _BidPrice;
		private string _AmountHelperText;
		/// <summary>
		/// Set by FillData from the position, and read both by the price handler and by
		/// CloseButtonClicked.
		/// </summary>
		private MWSymbol symbol;
		/// <summary>
		/// Amount to close. CloseButtonClicked may overwrite this field directly with the rounded
		/// excess, which raises no Amount notification.
		/// </summary>
		private double amount;
		private string unit;
		private readonly ICommand _CloseButtonCommand;
		private bool isbuy;
		private bool issell;
		private bool _CloseBtn;
		private bool _IsEnabled;
		private bool _AmountHasError;
		private string _AmountError;

		public OpenPosition Position
		{
			get { return this._OpenPosition; }
			internal set { this._OpenPosition = value; }
		}

		public string ButtonDesc
		{
			get { return this._ButtonDesc; }
			set
			{
				if (this._ButtonDesc != value)
				{
					this._ButtonDesc = value;
					OnPropertyChanged("ButtonDesc");
				}
			}
		}

		public string AskPrice
		{
			get { return this._AskPrice; }
			set
			{
				if (this._AskPrice != value)
				{
					this._AskPrice = value;
					OnPropertyChanged("AskPrice");
				}
			}
		}

		public string BidPrice
		{
			get { return this._BidPrice; }
			set
			{
				if (this._BidPrice != value)
				{
					this._BidPrice = value;
					OnPropertyChanged("BidPrice");
				}
			}
		}

		/// <summary>
		/// Setter-only: the assigned value is discarded and only a change notification for AskColor
		/// is raised. BidColor below behaves the same way.
		/// </summary>
		public Color AskColor
		{
			set
			{
					OnPropertyChanged("AskColor");
			}
		}

		public Color BidColor
		{
			set
			{
				OnPropertyChanged("BidColor");
			}
		}

		public string AmountHelperText
		{
			get { return this._AmountHelperText; }
			set
			{
				if (this._AmountHelperText != value)
				{
					this._AmountHelperText = value;
					OnPropertyChanged("AmountHelperText");
				}
			}
		}

		public MWSymbol Symbol
		{
			get { return this.symbol; }
			set
			{
				if (this.symbol != value)
				{
					this.symbol = value;
					OnPropertyChanged("Symbol");
					// Amount is announced as well, so bindings re-read it when the symbol changes.
					OnPropertyChanged("Amount");
				}
			}
		}
		public double Amount
		{
			get { return this.amount; }
			set
			{
				if (this.amount != value)
				{
					this.amount = value;
					OnPropertyChanged("Amount");
				}
			}
		}
		public string Unit
		{
			get { return this.unit; }
			set
			{
				if (this.unit != value)
				{
					this.unit = value;
					OnPropertyChanged("Unit");
				}
			}
		}

		/// <summary>
		/// The assigned price is ignored. Setting this rebuilds AmountHelperText from the symbol's
		/// LotSize and LotStep and the position's AmountOrg, each as N2 in the invariant culture (a
		/// lot size of 0.01 shows as 0.01). Symbol and Position must therefore already be set.
		/// </summary>
		public decimal OpenPrice
		{
			set
			{
				{
					AmountHelperText = "Min Amount: " + symbol.LotSize.ToString("N2", CultureInfo.InvariantCulture) +
									   Environment.NewLine +
									   "Max Amount: " + Position.AmountOrg.ToString("N2", CultureInfo.InvariantCulture) +
									   Environment.NewLine +
									   "Step Amount: " + symbol.LotStep.ToString("N2", CultureInfo.InvariantCulture);
				}
			}
		}

		public bool IsBuy
		{
			get { return this.isbuy; }
			set
			{
				if (this.isbuy != value)
				{
					this.isbuy = value;
					OnPropertyChanged("IsBuy");
				}
			}
		}

		public bool IsSell
		{
			get { return this.issell; }
			set
			{
				if (this.issell != value)
				{
					this.issell = value;
					OnPropertyChanged("IsSell");
				}
			}
		}

		public bool CloseBtn
		{
			get { return this._CloseBtn; }
			set
			{
				if (this._CloseBtn != value)
				{
					this._CloseBtn = value;
					OnPropertyChanged("CloseBtn");
				}
			}
		}

		public bool isEnabled
		{
			get { return this._IsEnabled; }
			set
			{
				if (this._IsEnabled != value)
				{
					this._IsEnabled = value;
					OnPropertyChanged("isEnabled");
				}
			}
		}

		public bool AmountHasError
		{
			get { return this._AmountHasError; }
			set
			{
				if (this._AmountHasError != value)
				{
					this._AmountHasError = value;
					OnPropertyChanged("AmountHasError");
				}
			}
		}

		public string AmountError
		{
			get { return this._AmountError; }
			set
			{
				if (this._AmountError != value)
				{
					this._AmountError = value;
					OnPropertyChanged("AmountError");
				}
			}
		}

		public ICommand CloseButtonCommand
		{
			get
			{ 
				return this._CloseButtonCommand; 
			}
		}

		public PartialCloseViewModel()
		{
			_CloseButtonCommand = new Command(CloseButtonClicked);
		}

		public void FillData(OpenPosition OpenPosition)
		{   
			Position = OpenPosition;
			// Typ "0" marks a buy and "1" a sell; any other value leaves both flags false.
			IsBuy = OpenPosition.Typ == "0";
			IsSell = OpenPosition.Typ == "1";

			Amount = OpenPosition.AmountOrg;

			// Assigns the field rather than Symbol, so no Symbol or Amount notification is raised
			// here.
			symbol = OpenPosition.GetSymbol();
			if ( symbol != null )
			{
				// Runs only once the symbol is known, because the OpenPrice setter reads it.
				OpenPrice = OpenPosition.ClosePrice;
				Unit = symbol.Symbol;
				// From here on, every Ask change on the symbol refreshes the prices shown.
				symbol.PropertyChanged += PosSymbol_PropertyChanged;
			}

			IsBusy = false;
		}


		public void PosSymbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			//Symbols Price
			if (e.PropertyName == "Ask")
			{
				// Only Ask changes are handled, and each one refreshes both sides. Prices use the
				// symbol's digit count, so with Digit 5 the format is N5 and 1.2345 shows as
				// 1.23450.
				AskColor = Position.AskColor(symbol.Digit);
				BidColor = Position.BidColor(symbol.Digit);

				AskPrice = " ASK : " +
						   Position.Ask(symbol.Digit).ToString("N" + symbol.Digit, CultureInfo.InvariantCulture);
				BidPrice = " BID : " +
						   Position.Bid(symbol.Digit).ToString("N" + symbol.Digit, CultureInfo.InvariantCulture);
				ButtonDesc = symbol.Description;
			}
		}


        private void CloseButtonClicked()
        {
			// Defaults to the requested amount; the first branch may replace it.
			Position.PartialCloseAmount = amount;
			// Only a non-fractional symbol whose requested amount exceeds the original amount
			// takes this branch. Everything else, including a fractional symbol asking for more,
			// goes to the plain confirmation below.
			if (amount > Position.AmountOrg && symbol.IsFractional == "0")
			{
				double diff;
				// Example: with AmountOrg 3 and amount 5.7, diff is Math.Floor(2.7) = 2,
				// PartialCloseAmount becomes 3 and amount becomes 2.
				diff = Math.Floor(amount - Position.AmountOrg);
				Position.PartialCloseAmount = Position.AmountOrg;
				amount = diff;
				// When the floored excess is below the lot size nothing more happens. With
				// AmountOrg 3, amount 3.5 and LotSize 1, diff is 0 and no dialog opens.
				if ((amount >= symbol.LotSize))
				{
					// The prompt shows the excess held in amount, while the close request below
					// sends PartialCloseAmount.
					var res = UserDialogs.Instance.ConfirmAsync(Common.LangResources.WantToPartialClose_P1+ amount.ToString(CultureInfo.InvariantCulture) + Navigation.Instance.Language["WantToPartialClose_P2"], Common.LangResources.PartialCloseConfirm_Marker + Position.Id + " " + Position.TotalAmount.ToString(CultureInfo.InvariantCulture), Common.LangResources.Yes, Common.LangResources.No);
					// The continuation runs on the UI thread after the dialog closes (a failure in it is
					// shown as an alert); Result is true only when Yes was chosen.
					res.ContinueWith(async ResTask =>
					{
						if (ResTask != null)
						{
							if (ResTask.Result)
							{
								// TYP "0" sends the buy-side close call and any other value sends
								// the sell-side one, both at the symbol's current bid and ask.
								if (Position.TYP.Trim() == "0")
								{
									await Position.BuyOpenPosition_V12(Bid: symbol.Bid, Ask: symbol.Ask, amount: Position.PartialCloseAmount);
								}
								else
								{
									await Position.SellOpenPosition_V12(Bid: symbol.Bid, Ask: symbol.Ask, amount: Position.PartialCloseAmount);
								}
								// If MainDetailPage is not a FlyoutPage1, the as cast yields null
								// and reading Detail throws, which ends in the error alert.
								if ((Navigation.Instance.MainDetailPage as FlyoutPage1).Detail is NavigationPage)
								{
									NavigationPage n = (NavigationPage)((FlyoutPage1)Navigation.Instance.MainDetailPage).Detail;
									if (n != null)
									{
										// The root page decides what happens next; a
										// MyPositionsPage root reloads positions in the
										// background.
										var view = n.Navigation.NavigationStack[0] as MyPositionsPage;
										if (view != null)
										{
											(view.BindingContext as MyPositionsViewModel).RefreshBackgroundPositions();
										}
										// Reads the second stack entry only when the stack holds at
										// least two pages.
										var view2 = n.Navigation.NavigationStack.Count > 1 ? n.Navigation.NavigationStack[1] as OpenPositionPage : null;
										if (view2 != null)
										{
											// The pop is not awaited, so the code below runs while
											// it is still in progress.
											view2.Navigation.PopAsync();
										}
										// A WatchlistPage root is re-enabled and told that the
										// partial close has finished.
										var view3 = n.Navigation.NavigationStack[0] as WatchlistPage;
										if (view3 != null)
										{
											view3.IsEnabled = true;
											(view3.BindingContext as WatchlistViewModel).ClosePartialPosition();
										}
									}
								}
							}
						}
					}, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap().ContinueWith(t => UserDialogs.Instance.Alert(t.Exception.GetBaseException().Message, "Error"), TaskContinuationOptions.OnlyOnFaulted);
				}
			}
			else
			{
				string Message;
				// Names the opposite side of the position (sell, lower-cased, for a buy; buy
				// otherwise), its symbol and its open price to ten decimals.
				Message = LangResources.WantCloseBtn_P1 + (Position.IsBuy ? LangResources.sell.ToLower() : LangResources.buy) + LangResources.WantCloseBtn_P2 + Position.Symbol + LangResources.WantCloseBtn_P3 + Position.OpenPrice.ToString("N10", CultureInfo.InvariantCulture) + LangResources.WantCloseBtn_P4;
				var userDialogConfig = new ConfirmConfig()
				{
					Title = LangResources.PartialCloseBtn,
					Message = Message,
					CancelText = LangResources.No,
					OkText = LangResources.Yes
				};

				var res = UserDialogs.Instance.ConfirmAsync(userDialogConfig);
				// Mirrors the first branch's continuation, closing PartialCloseAmount, which here
				// is still the requested amount.
				res.ContinueWith(async ResTask =>
				{
					if (ResTask != null)
					{
						if (ResTask.Result)
						{
							if (Position.TYP.Trim() == "0")
							{
								await Position.BuyOpenPosition_V12(Bid: symbol.Bid, Ask: symbol.Ask, amount: Position.PartialCloseAmount);
							}
							else
							{
								await Position.SellOpenPosition_V12(Bid: symbol.Bid, Ask: symbol.Ask, amount: Position.PartialCloseAmount);
							}
							if ((Navigation.Instance.MainDetailPage as FlyoutPage1).Detail is NavigationPage)
							{
								NavigationPage n = (NavigationPage)((FlyoutPage1)Navigation.Instance.MainDetailPage).Detail;
								if (n != null)
								{
                                    // These is-pattern checks skip a step when the page has
                                    // another type, instead of yielding null.
                                    if (n.Navigation.NavigationStack[0] is MyPositionsPage view)
                                    {
                                        (view.BindingContext as MyPositionsViewModel).RefreshBackgroundPositions();
                                    }
                                    if (n.Navigation.NavigationStack.Count > 1 && n.Navigation.NavigationStack[1] is OpenPositionPage view2)
                                    {   
                                        view2.Navigation.PopAsync();
                                    }
                                    if (n.Navigation.NavigationStack[0] is WatchlistPage view3)
                                    {
                                        view3.IsEnabled = true;
                                        (view3.BindingContext as WatchlistViewModel).ClosePartialPosition();
                                    }
                                }
							}
						}
					}
				}, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap().ContinueWith(t => UserDialogs.Instance.Alert(t.Exception.GetBaseException().Message, "Error"), TaskContinuationOptions.OnlyOnFaulted);
			}
		}

        public override void OnCallBack()
        {
			
        }
    }
	}
