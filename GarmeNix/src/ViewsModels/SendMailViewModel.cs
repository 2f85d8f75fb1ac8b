/*
 * Collects a mail's subject, body and recipient choice and sends it as a SendMessage request
 * through HttpSender. SendMailCommand ignores presses while IsBusy is set and clears whichever
 * recipient fields the chosen sender type does not use. It then hands off to ExecuteSendMail,
 * which builds the request, awaits the reply and shows an alert. DeptIds is filled either from
 * SelectedDepartment as one id or from GetSelectedDept as a comma list of ids flagged in
 * GlobalSetting.SelectDepartements. PropChange runs once at construction and again whenever
 * Navigation.Instance.Language raises PropertyChanged.
 */
using System;
using GarmeNix.ViewModels;
using GarmeNix.Responses;
using GarmeNix.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GarmeNix.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Acr.UserDialogs;

namespace GarmeNix.ViewsModels
{
	public partial class SendMailViewModel : BaseViewModel
	{
		private string _senderUsernames;
		private bool _isPopupVisible;
		private string _DeptIds;
		private string _subject;
		private string _message;
		private string _selectedSenderType;
		private Departement _selectedDepartment;
		private ObservableCollection<Departement> _departments;
		private readonly ICommand _SendMailCommand;
		private readonly ICommand _SelectDeptCommand;

		public string SenderUsernames
		{
			get { return this._senderUsernames; }
			set
			{
				if (this._senderUsernames != value)
				{
					this._senderUsernames = value;
					OnPropertyChanged("SenderUsernames");
				}
			}
		}

		public bool IsPopupVisible
		{
			get { return this._isPopupVisible; }
			set
			{
				if (this._isPopupVisible != value)
				{
					this._isPopupVisible = value;
					OnPropertyChanged("IsPopupVisible");
				}
			}
		}


		public string DeptIds
		{
			get { return this._DeptIds; }
			set
			{
				if (this._DeptIds != value)
				{
					this._DeptIds = value;
					OnPropertyChanged("DeptIds");
				}
			}
		}

		public string Subject
		{
			get { return this._subject; }
			set
			{
				if (this._subject != value)
				{
					this._subject = value;
					OnPropertyChanged("Subject");
				}
			}
		}

		public string Message
		{
			get { return this._message; }
			set
			{
				if (this._message != value)
				{
					this._message = value;
					OnPropertyChanged("Message");
				}
			}
		}

		public string SelectedSenderType
		{
			get { return this._selectedSenderType; }
			set
			{
				if (this._selectedSenderType != value)
				{
					this._selectedSenderType = value;
					OnPropertyChanged("SelectedSenderType");
				}
			}
		}

		public Departement SelectedDepartment
		{
			get { return this._selectedDepartment; }
			set
			{
				if (this._selectedDepartment != value)
				{
					this._selectedDepartment = value;
					// Keeps DeptIds in step with the selection: a department with Id 4 gives "4",
					// and null sets DeptIds to null.
					if (value != null)
						DeptIds = value.Id.ToString();
					else
						DeptIds = null;
					OnPropertyChanged("SelectedDepartment");
				}
			}
		}

		public ObservableCollection<Departement> Departments
		{
			get { return this._departments; }
			set
			{
				if (this._departments != value)
				{
					this._departments = value;
					OnPropertyChanged("Departments");
				}
			}
		}

		public ICommand SendMailCommand
		{
			get { return this._SendMailCommand; }
		}

		public ICommand SelectDeptCommand
		{
			get { return this._SelectDeptCommand; }
		}

		public SendMailViewModel()
		{
			_SelectDeptCommand = new Command(GetSelectedDept);

			_SendMailCommand = new Command(f =>
			{
				// The busy check blocks a second send while one is running; ExecuteSendMail clears
				// IsBusy when it finishes or fails.
				if (!IsBusy && _SendMailCommand.CanExecute(f))
				{
					IsBusy = true;
					// 'Selected Users' keeps only usernames, 'Selected Dept' keeps only the
					// department, and any other type clears both.
					if (SelectedSenderType == "Selected Users")
					{
						SelectedDepartment = null;
					}
					else
					{
						if (SelectedSenderType == "Selected Dept")
						{
							SenderUsernames = "";
						}
						else
						{
							SelectedDepartment = null;
							SenderUsernames = "";
						}
					}
					ExecuteSendMail(f);
				}
			});

			Navigation.Instance.Language.PropertyChanged += (sender, e) =>
			{
				PropChange();
			};

			PropChange();
		}

		private void GetSelectedDept()
		{
			this._DeptIds = "";
			// Selected ids are joined with a trailing comma: ids 3 and 7 give "3,7,". With none
			// selected, DeptIds becomes null.
			foreach (Departement dept in Common.GlobalSetting.SelectDepartements.Where(p => p.Selected == true))
			{
				this._DeptIds = _DeptIds + dept.Id + ",";
			}
			if (this._DeptIds == "")
			{
				DeptIds = null;
			}
            else
                DeptIds = this._DeptIds;
        }
		private async void ExecuteSendMail(object obj)
		{

			try
			{
				HttpSender sender = HttpSender.CreateInstance();

				SendMailRequest req = new SendMailRequest();

				List<string> usernames = new List<string>();
				if (string.IsNullOrEmpty(this.SenderUsernames))
				{
					usernames.Add(GlobalSetting.Instance.ApplicationUserName);
				}
				else
				{
					string[] _usernames = this.SenderUsernames.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
					if (_usernames != null)
					{
						foreach (string _un in _usernames)
						{
							string u = _un.Trim();
							if (u.Length > 0)
							{
								usernames.Add(u);
							}
						}
					}
					
				}

				// DeptIds is parsed only when a department is selected, where it holds that
				// department's single id. A comma list such as "3,7," would make int.Parse throw
				// into the catch below.
				if (this.SelectedDepartment != null)
				{
					req.DeptIds = int.Parse(this.DeptIds);
				}

				req.Subject = this.Subject;
				req.Body = this.Message;
				req.Username = GlobalSetting.Instance.AccountData.Username;

				IsBusy = true;

				string parameters = "SendMessage?";
				// The encoded request fields are appended after "SendMessage?" to form the request
				// URI.
				string requestURI = parameters + HttpSender.CreateHttpContent(req);
				var result = await sender.GetResponseAsync<SendMailsResponse>(requestURI);
				IsBusy = false;

				// A null result, or an unsuccessful one with no errors counted, shows nothing.
				if (result != null)
				{
					if (result.Successful)
					{
						await UserDialogs.Instance.AlertAsync(null, Common.LangResources.MassagaeSent, Common.LangResources.Ok);
					}
					else if (result.ErrorsCount > 0)
					{
						await UserDialogs.Instance.AlertAsync("Error", Common.LangResources.ErrorInternetConnection, Common.LangResources.Ok);
					}
				}
			}
			catch (Exception ex)
			{
				// Clears the busy flag so the command can run again after any failure.
				IsBusy = false;
				ShowExcption(ex);
			}
		}

		public override void OnCallBack()
		{
			
		}
	}
}
