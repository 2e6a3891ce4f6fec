/*
 * Holds one server's entry, its read result and its display values. ServerState and Error feed the
 * computed IsInitState, HasError, IsConnectedSuccessFully and ServerStateInfo, so their setters
 * raise change notifications for those as well.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dalnolio.AntiVirus.Business.AdminLauncher.Constants;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels
{
	public class ServerInfoViewModel : BaseViewModel
	{
		[Required]
		[StringLength(2048)]
		public string ServerName { get; set; }

		[StringLength(48)]
		public string ServerAlias { get; set; }

		public string ServerVersion
		{
			get
			{
				string serverVersion = this.InternalServerVersion;

				//Remove 32bit / 64bit
				if (!string.IsNullOrWhiteSpace(this.InternalServerVersion))
				{
					// Example: "4.2.1 (64bit)" splits at "(" into "4.2.1 " and "64bit)", and the
					// first part is returned with its trailing space. A blank value is returned
					// unchanged.
					var parts = this.InternalServerVersion.Split(new[] { "(" }, StringSplitOptions.RemoveEmptyEntries);
					serverVersion = parts[0];
				}

				return serverVersion;
			}
		}

		public string InternalServerVersion { get; set; }

		public Version LastAdminClientVersion { get; set; }

		private MmsProgress _serverState;
		public MmsProgress ServerState
		{
			get => this._serverState;
			set
			{
				// Assigning the current state returns early and raises no notifications.
				if (this._serverState == value)
					return;

				_serverState = value;

				// The derived flags read ServerState, so they are raised here.
				RaisePropertyChanged(nameof(ServerState));
				RaisePropertyChanged(nameof(IsInitState));
				RaisePropertyChanged(nameof(ServerStateInfo));
				RaisePropertyChanged(nameof(HasError));
				RaisePropertyChanged(nameof(IsConnectedSuccessFully));
			}
		}

		private string _error;
		public string Error
		{
			get => this._error;
			set
			{
				// IsInitState and HasError also read Error.
				if (Set(ref _error, value))
				{
					RaisePropertyChanged(nameof(IsInitState));
					RaisePropertyChanged(nameof(HasError));
				}
			}
		}

		public string ServerStateInfo
		{
			get
			{
				string serverStateInfo = string.Empty;

				// Only the two database states produce text; every other state gives an empty
				// string.
				switch (this.ServerState)
				{
					case MmsProgress.DbInSingleUserMode:
						serverStateInfo = ResHelper<Res>.Get("LoginView.ErrorDbInSingleUserMode");
						break;

					case MmsProgress.DbPaused:
						serverStateInfo = ResHelper<Res>.Get("LoginView.ErrorDbPaused");
						break;
				}

				return serverStateInfo;
			}
		}

		/// <summary>
		/// Gets a value indicating whether is 'MmsProgress.Initialize' state.
		/// </summary>
		public bool IsInitState
		{
			// True only before any result: the state is still Initialize and there is no error
			// text.
			get => this.ServerState == MmsProgress.Initialize && string.IsNullOrWhiteSpace(Error);
		}

		/// <summary>
		/// Gets a value indicating whether state has error.
		/// </summary>
		public bool HasError
		{
			get
			{
				// Error text while still in Initialize counts as an error, so IsInitState and
				// HasError are never both true.
				if (this.ServerState == MmsProgress.Initialize && !string.IsNullOrWhiteSpace(this.Error))
					return true;

				switch (this.ServerState)
				{
					// DbPaused is not listed, so a paused database shows ServerStateInfo text
					// without counting as an error.
					case MmsProgress.NoConnection:
					case MmsProgress.NotAnMMS4Server:
					case MmsProgress.DbInSingleUserMode:
						return true;
				}

				return false;
			}
		}

		public bool IsConnectedSuccessFully
		{
			get => this.ServerState == MmsProgress.Finished;
		}

		public int ServerPort { get; set; } = MmsConstants.DefaultAdminPort;
	}
}
