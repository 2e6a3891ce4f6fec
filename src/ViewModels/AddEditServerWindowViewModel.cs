/*
 * Backs the add/edit server dialog. Typing a host name runs its data-annotation rules at once. The
 * command runs Validate off the UI thread; in add mode Validate contacts the server and checks its
 * admin client version, and in both modes it looks for duplicate host names in the saved list.
 * Both kinds of error share one dictionary keyed by property name, which is published through
 * INotifyDataErrorInfo. When ModelIsValid holds after Validate, alias and port are copied into
 * AddEditServerInfoViewModel and a CloseWindowMessage is sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dalnolio.AntiVirus.Business.AdminLauncher.Constants;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels
{
	public class AddEditServerWindowViewModel : BaseViewModel, INotifyDataErrorInfo, IValidatableObject
	{
		/// <summary>
		/// Attribute errors and Validate's server, list and version errors share this dictionary,
		/// so each can clear the other's entries.
		/// </summary>
		private readonly Dictionary<string, ICollection<string>> _validationErrors = new Dictionary<string, ICollection<string>>();

		private readonly IServerInfoService _serverInfoService;
		private readonly IAdminClientService _adminClientService;

		/// <summary>
		/// Holds the name at construction, so in edit mode an unchanged name is not reported as a
		/// duplicate of itself.
		/// </summary>
		private readonly string _oldServerName = string.Empty;

		private string _newServerName = string.Empty;
		public AsyncRelayCommand AddValidServerCommand { get; private set; }

		[Required]
		[StringLength(2048)]
		public string NewServerName
		{
			get => _newServerName;
			set
			{
				// The checks run only when Set reports a change, so assigning the same name does
				// not revalidate.
				if (Set(ref _newServerName, value))
				{
					ValidateModelProperty(value, nameof(NewServerName), ResHelper<Res>.Get("LauncherView.ServerHost"));
					AddValidServerCommand.RaiseCanExecuteChanged();
				}
			}
		}

		private string _newServerAlias = string.Empty;

		public bool IsInEditMode
		{
			get; private set;
		}
		public int Port { get; set; } = MmsConstants.DefaultAdminPort;

		[StringLength(48)]
		public string NewServerAlias
		{
			get => _newServerAlias;
			set
			{
				if (Set(ref _newServerAlias, value))
					AddValidServerCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Starts as an empty view model so ModelIsValid can read it before any server was read. In
		/// add mode, Validate replaces it with the result of a successful read.
		/// </summary>
		private ServerInfoViewModel _addEditServerInfoViewModel = new ServerInfoViewModel();
		public ServerInfoViewModel AddEditServerInfoViewModel
		{
			get => _addEditServerInfoViewModel;
			private set
			{
				Set(ref _addEditServerInfoViewModel, value);
			}
		}

		public bool HasModelPropertyError
		{
			get; private set;
		}

		/// <summary>
		/// In edit mode attribute and list errors count; when adding, the server must also have been
		/// read (not in init state) and no server error may be recorded.
		/// </summary>
		public bool ModelIsValid =>
			(IsInEditMode && !HasModelPropertyError && !this.HasErrors) || (!IsInEditMode && !AddEditServerInfoViewModel.IsInitState
			&& !HasModelPropertyError && !AddEditServerInfoViewModel.HasError && !this.HasErrors);

		public AddEditServerWindowViewModel()
		{
			// The other constructors chain here so the command exists before any setter calls
			// RaiseCanExecuteChanged on it.
			this.AddValidServerCommand = new AsyncRelayCommand(async () => await AddValidServerExecute(), AddValidServerCanExecute);
		}

		public AddEditServerWindowViewModel(IServerInfoService serverInfoService) : this()
		{
			this._serverInfoService = serverInfoService;
			// The version check needs no server connection.
			this._adminClientService = new AdminClientService(new WcfFactory(), new Log());
		}

		public AddEditServerWindowViewModel(IServerInfoService serverInfoService, IAdminClientService adminClientService,
            ServerInfoViewModel serverInfoViewModel) : this()
		{
			if (serverInfoViewModel != null)
			{
				// Edit mode needs a non-empty name on the passed object. With an empty name the
				// dialog is in add mode but still reuses that object.
				this.IsInEditMode = !string.IsNullOrEmpty(serverInfoViewModel.ServerName);
				this._addEditServerInfoViewModel = serverInfoViewModel;

				// The backing fields are set directly, so no validation or change notification
				// runs during construction.
				this._newServerName = serverInfoViewModel.ServerName;
				this._newServerAlias = serverInfoViewModel.ServerAlias;
                Port = serverInfoViewModel.ServerPort;
			}

			this._oldServerName = this._newServerName;
			this._serverInfoService = serverInfoService;
			this._adminClientService = adminClientService;
		}

		private bool AddValidServerCanExecute()
		{
			// Only a blank name or an attribute error disables the command; the server, list and
			// version checks run when it executes.
			return !string.IsNullOrWhiteSpace(NewServerName) && !HasModelPropertyError;
		}

		private async Task AddValidServerExecute()
		{
			await RunTaskAsync(async token =>
			{
				// Validate does network and file reads, so it runs on the thread pool. Resuming on
				// the captured context lets the property writes and the message below happen
				// there.
				await Task.Run(() => this.Validate(null), token).ConfigureAwait(true);

				if (this.ModelIsValid)
				{
					this.AddEditServerInfoViewModel.ServerAlias = this.NewServerAlias;
					this.AddEditServerInfoViewModel.ServerPort = Port;
					await Messenger.Default.SendAsync(new CloseWindowMessage()).ConfigureAwait(true);
				}

            }).ConfigureAwait(false);
		}

		#region INotifyDataErrorInfo
		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		private void RaiseErrorsChanged(string propertyName)
		{
			ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public IEnumerable GetErrors(string propertyName)
		{
			// An empty name or a property without errors gives null, so no object-level errors are
			// reported.
			if (string.IsNullOrEmpty(propertyName) || !_validationErrors.ContainsKey(propertyName))
			{
				return null;
			}

			return _validationErrors[propertyName];
		}

		public bool HasErrors
		{
			get { return _validationErrors.Count > 0; }
		}
		#endregion

		/// <summary>
		/// Validates on server part.
		/// </summary>
		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			// Clearing also drops the attribute errors, while HasModelPropertyError keeps its last
			// value and still counts in ModelIsValid.
			_validationErrors.Clear();

			List<Models.UserServerInfo> inputServerList = new List<Models.UserServerInfo>();

			// Only add mode contacts the server. A failed read records a connection error and
			// leaves AddEditServerInfoViewModel unchanged.
			if (!IsInEditMode)
			{
				if (_serverInfoService.ReadServerInfoFromServer(NewServerName, Port).HasError)
				{
					AddValidationError(nameof(NewServerName), ResHelper<Res>.Get("LauncherView.NoConnectionToServer"));
				}
				else
				{
					AddEditServerInfoViewModel = _serverInfoService.ReadServerInfoFromServer(NewServerName, Port);
				}
			}

			try
			{
				// If the file cannot be read, its message is recorded and the list stays empty, so
				// the duplicate check finds nothing.
				inputServerList = _serverInfoService.ReadServerInfosFromFile();
			}
			catch (UserFriendlyException ex)
			{
				AddValidationError(nameof(NewServerName), ex.Message);
			}

			List<string> serverHostList = inputServerList.Select(s => s.ServerName).ToList();
			// Host names are compared ignoring case.
			if ((!IsInEditMode && serverHostList.Contains(NewServerName, StringComparer.OrdinalIgnoreCase)) ||
                (IsInEditMode && (!_oldServerName.Equals(NewServerName, System.StringComparison.OrdinalIgnoreCase)) && serverHostList.Contains(NewServerName, StringComparer.OrdinalIgnoreCase)))
			{
				// Example: in edit mode, renaming "srv1" to "SRV1" matches the old name and is
				// allowed, but renaming it to another listed host fails. In add mode, any listed
				// host fails.
				AddValidationError(nameof(NewServerName), ResHelper<Res>.Get("LauncherView.ServerHostIsAlreadyInList"));
			}

			#region Validate AddEditServerInfoViewModel
			if (!IsInEditMode)
			{
				if (AddEditServerInfoViewModel.HasError)
				{
					AddValidationError(nameof(NewServerName), AddEditServerInfoViewModel.Error);
				}
				else if(!AddEditServerInfoViewModel.IsInitState && !this._adminClientService.IsSupportedVersion(AddEditServerInfoViewModel.LastAdminClientVersion))
                {
					// Reached only for a server read without error that has left the init state;
					// the message shows the server's version and the minimum.
					AddValidationError(nameof(NewServerName),
						string.Format(CultureInfo.InvariantCulture, ResHelper<Res>.Get("LauncherView.UnsupportedAdminClientVersionErrorMessage"),
						AddEditServerInfoViewModel.LastAdminClientVersion, AppConfiguration.MinSupportedAdminClientVersion));
                }
			}
			#endregion

			// Raised even when nothing was added, so bindings drop the errors cleared at the
			// start.
			this.RaiseErrorsChanged(nameof(NewServerName));

			// Always empty; results are reported only through the error dictionary and
			// ErrorsChanged.
			return new List<ValidationResult>();
		}

		private void AddValidationError(string propertyName, string errorMessage, bool clearValidationErrorList = false)
		{
			if (clearValidationErrorList)
			{
				this._validationErrors.Clear();
			}

			// Messages are appended, so several errors for one property accumulate until the next
			// clear.
			if (!_validationErrors.ContainsKey(propertyName))
			{
				this._validationErrors.Add(propertyName, new List<string>());
			}

			this._validationErrors[propertyName].Add(errorMessage);
			this.RaiseErrorsChanged(propertyName);
		}

		private void ValidateModelProperty(object value, string propertyName, string displayName)
		{
			if (this._validationErrors.ContainsKey(propertyName))
			{
				// Only this property's entry is replaced; entries for other properties remain.
				this._validationErrors.Remove(propertyName);
			}

			List<ValidationResult> validationResults = new List<ValidationResult>();
			ValidationContext validationContext = new ValidationContext(this, null, null) { MemberName = propertyName, DisplayName = displayName };

			// Runs the property's attributes, such as Required and StringLength(2048) on
			// NewServerName; an empty name fails Required.
			if (!Validator.TryValidateProperty(value, validationContext, validationResults))
			{
				this._validationErrors.Add(propertyName, new List<string>());
				foreach (ValidationResult validationResult in validationResults)
				{
					this._validationErrors[propertyName].Add(validationResult.ErrorMessage);
				}
			}

			// Counts every key in the dictionary, not only this property's.
			this.HasModelPropertyError = this._validationErrors.Keys.Count > 0;
			this.RaiseErrorsChanged(propertyName);
		}
	}
}
