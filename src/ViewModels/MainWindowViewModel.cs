/*
 * Loads the saved server list, checks each server's state in the background and lets the user add,
 * edit, remove and refresh entries, launch the admin client for a server and pick the UI language.
 * Building the view model reads the saved list, installs it as ServerInfos and starts one probe
 * per entry. Each probe asks the server info service for that server's state and swaps the result
 * into the collection. Background tasks and the view share ServerInfos through _locker. Add, edit
 * and remove write the whole list back through WriteServerInfos.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using AutoMapper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Converters;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels
{
    public class MainWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Resource instance handed to every language ComboBoxEntry together with that language's
        /// resource ID.
        /// </summary>
        private readonly Res _ctrlRes = new Res();

        private readonly IAdminClientService _adminClientService;
        private readonly IMapper _mapper;

        private readonly IServerInfoService _serverInfoService;

        private readonly ILog _log;
        /// <summary>
        /// Guards ServerInfos. The same object is registered for WPF collection synchronization, so
        /// the view's bindings take it while they read a collection that background probes change.
        /// </summary>
        private readonly object _locker = new object();

        /// <summary>
        /// Taken only in UpdateServerInfo, and always before _locker there. The two locks are never
        /// taken in the opposite order.
        /// </summary>
        private readonly object _probeLocker = new object();

        private ObservableCollectionEx<ServerInfoViewModel> _serverInfos;
        public AsyncRelayCommand<ServerInfoViewModel> LaunchAdminClientCommand { get; private set; }

        public ObservableCollectionEx<ServerInfoViewModel> ServerInfos
        {
            get => _serverInfos;
            // Each new collection is registered for synchronization with _locker. The registration
            // is queued on the UI dispatcher, so it runs after this setter has raised the change.
            private set
            {
                _serverInfos = value;
                UiThreadDispatcher.BeginInvoke(new Action(() =>
                {
                    BindingOperations.EnableCollectionSynchronization(ServerInfos, _locker);
                }));
                RaisePropertyChanged(() => ServerInfos);
            }
        }

        public AsyncRelayCommand AddServerCommand { get; private set; }
        public AsyncRelayCommand<ServerInfoViewModel> EditServerCommand { get; private set; }

        public AsyncRelayCommand<ServerInfoViewModel> UpdateServerCommand { get; private set; }
        public AsyncRelayCommand UpdateAllServerCommand { get; private set; }
        public AsyncRelayCommand<string> RemoveServerCommand { get; private set; }

        private LanguageCode? _selectedLanguage;

        private bool _isDownloading;

        public ObservableCollectionEx<ComboBoxEntry> LanguageItems { get; private set; }

        public string UiLanguage { get; set; }

        public MainWindowViewModel(IAdminClientService adminClientService, IServerInfoService serverInfoService,
                                   ILog log, IMapper mapper)
        {
            _serverInfoService = serverInfoService;
            _adminClientService = adminClientService;
            _log = log;
            _mapper = mapper;

            LanguageItems = new ObservableCollectionEx<ComboBoxEntry>();

            // The returned task is not awaited, so this catch only sees a UserFriendlyException
            // thrown before RunTaskAsync returns. Failures while reading the file are reported
            // inside ReadAllUserFileServerInfosAsync.
            try
            {
                RunTaskAsync(ReadAllServerInfosAsync);
            }
            catch (UserFriendlyException userFriendlyException)
            {
                Messenger.Default.Send(new TextMessage(
                                           userFriendlyException.Message,
                                           ResHelper<Res>.Get("LauncherView.Error"),
                                           MessageButton.Ok, MessageBoxImage.Error));
            }

            LaunchAdminClientCommand = new AsyncRelayCommand<ServerInfoViewModel>(LaunchAdminClientExecute,
                                                                                  LaunchAdminClientCanExecute);

            // Fills LanguageItems and restores the saved language through the SelectedLanguage
            // setter, which also applies the locale.
            SelectLanguage();

            UpdateServerCommand = new AsyncRelayCommand<ServerInfoViewModel>(UpdateServerInfo, CanUpdateServerInfo);

            // This command has no can-execute check. CanUpdateServerInfo reads its IsRunning, so
            // updating a single server depends on whether a full refresh is in progress.
            UpdateAllServerCommand = new AsyncRelayCommand(UpdateAllServerExecute, null);

            AddServerCommand = new AsyncRelayCommand(AddServerExecute, null);

            EditServerCommand = new AsyncRelayCommand<ServerInfoViewModel>(EditServerExecute, null);

            RemoveServerCommand = new AsyncRelayCommand<string>(RemoveServerExecute, null);
        }

        /// <summary>
        /// The argument is ignored; only the state of the refresh-all command decides.
        /// </summary>
        private bool CanUpdateServerInfo(ServerInfoViewModel obj)
        {
            return !UpdateAllServerCommand.IsRunning;
        }

        /// <summary>
        /// Asks for confirmation before deleting. A null or blank name returns at once, without a
        /// dialog.
        /// </summary>
        private async Task RemoveServerExecute(string serverName)
        {
            if (string.IsNullOrWhiteSpace(serverName))
            {
                return;
            }

            // The resource text is a format template that receives the server name as its only
            // argument.
            var question = string.Format(CultureInfo.InvariantCulture,
                    ResHelper<Res>.Get("LauncherView.DeleteMessage"), serverName);

            // ConfigureAwait(true) resumes on the captured context, so the removal and the file
            // write happen there after the user answers.
            var messageResult = await Messenger.Default.SendAsync<MessageResult>(new TextMessage(
                                                                                     question,
                                                                                     ResHelper<Res>.Get("LauncherView.DeleteEntry"),
                                                                                     MessageButton.YesNo,
                                                                                     MessageBoxImage.Question)).ConfigureAwait(true);

            if (messageResult.Success)
            {
                // Matching uses the default string equality, which is case-sensitive, so only an
                // entry with exactly this name is removed; with no match, nothing is removed or
                // written. The lock keeps probes from replacing entries meanwhile.
                lock (_locker)
                {
                    var viewModel = ServerInfos.FirstOrDefault(n => n.ServerName.Equals(serverName));

                    if (viewModel != null)
                    {
                        ServerInfos.Remove(viewModel);
                        WriteServerInfos();
                    }
                }
            }
        }

        /// <summary>
        /// Raising CanExecuteChanged first lets the view query CanUpdateServerInfo again while this
        /// command runs, and again after it ends.
        /// </summary>
        private async Task UpdateAllServerExecute()
        {
            UpdateServerCommand.RaiseCanExecuteChanged();

            var storedHosts = await this.RunTaskAsync(async token => await ReadAllUserFileServerInfosAsync().ConfigureAwait(true)).ConfigureAwait(true);

            // Replaces the whole collection with fresh entries from the file, so earlier probe
            // results are discarded until the new probes finish.
            ServerInfos = new ObservableCollectionEx<ServerInfoViewModel>(storedHosts);

            var connectionsChecks = new List<Task>();

            // All probes start before any is awaited. Each still waits for _probeLocker, so they
            // run one at a time.
            foreach (var serverInfo in storedHosts)
            {
                connectionsChecks.Add(UpdateServerInfo(serverInfo));
            }

            await Task.WhenAll(connectionsChecks).ConfigureAwait(true);
            UpdateServerCommand.RaiseCanExecuteChanged();
            ServerInfos.Refresh();
        }

        /// <summary>
        /// A null argument does nothing. Error and ServerState are reset before probing, so the
        /// entry shows an unknown state while it waits for _probeLocker.
        /// </summary>
        private async Task UpdateServerInfo(ServerInfoViewModel serverInfoViewModel)
        {
            if (serverInfoViewModel != null)
            {
                serverInfoViewModel.Error = string.Empty;
                serverInfoViewModel.ServerState = MmsProgress.Unknown;
                await Task.Run(() =>
                {
                    // Probes run one after another under their own lock, because a retried call
                    // goes to the channel that WcfFactory registered last; the lock shared with the
                    // view is held only for the replacement, so the view is not blocked meanwhile.
                    lock (_probeLocker)
                    {
                        // The service works on UserServerInfo, so the view model is mapped before
                        // the call. The entry whose ServerName matches ordinally is then replaced
                        // by the probed result.
                        var userServerInfo = _mapper.Map<UserServerInfo>(serverInfoViewModel);
                        var probedServerInfo = _serverInfoService.ReadServerInfo(userServerInfo);
                        lock (_locker)
                        {
                            ServerInfos.ReplaceItem(n => n.ServerName.Equals(serverInfoViewModel.ServerName, StringComparison.Ordinal), probedServerInfo, true);
                        }

                        // Queued to the UI thread so the launch button re-queries
                        // LaunchAdminClientCanExecute against the replaced entry.
                        UiThreadDispatcher.BeginInvoke(new Action(() =>
                        {
                            LaunchAdminClientCommand.RaiseCanExecuteChanged();
                        }));
                    }
                }).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Reads and maps the saved list on the thread pool. On a UserFriendlyException it shows
        /// the error and returns an empty list, so callers install an empty collection and start no
        /// probes. Any other exception propagates.
        /// </summary>
        private async Task<List<ServerInfoViewModel>> ReadAllUserFileServerInfosAsync()
        {
            var hosts = new List<ServerInfoViewModel>();

            await Task.Run(() =>
            {
                try
                {
                    var userServerInfo = _serverInfoService.ReadServerInfosFromFile();
                    hosts = _mapper.Map<List<ServerInfoViewModel>>(userServerInfo);
                }
                catch (UserFriendlyException exception)
                {
                    Messenger.Default.Send(new TextMessage(
                                               exception.Message,
                                               ResHelper<Res>.Get("LauncherView.Error"),
                                               MessageButton.Ok, MessageBoxImage.Error));
                }
            }).ConfigureAwait(false);

            return hosts;
        }

        /// <summary>
        /// Same load-and-probe sequence as UpdateAllServerExecute, but without refreshing command
        /// states or the collection at the end.
        /// </summary>
        private async Task ReadAllServerInfosAsync()
        {
            var storedHosts = await ReadAllUserFileServerInfosAsync().ConfigureAwait(true);

            var connectionsChecks = new List<Task>();

            ServerInfos = new ObservableCollectionEx<ServerInfoViewModel>(storedHosts);

            foreach (var serverInfo in storedHosts)
            {
                connectionsChecks.Add(UpdateServerInfo(serverInfo));
            }

            await Task.WhenAll(connectionsChecks).ConfigureAwait(false);
        }

        /// <summary>
        /// Opens the add dialog through the messenger. On success, the returned entry is appended
        /// and the whole list is saved under _locker. The new entry is not probed here.
        /// </summary>
        private async Task AddServerExecute()
        {
            var messageResult = await Messenger.Default.SendAsync(new AddEditServerInfoMessage()).ConfigureAwait(true);

            if (messageResult.Success)
            {
                lock (_locker)
                {
                    var serverInfoViewModel = messageResult.Result;
                    ServerInfos.Add(serverInfoViewModel);
                    WriteServerInfos();
                }
            }
        }

        /// <summary>
        /// The dialog receives the existing entry. On success, the result is probed, which replaces
        /// the entry with the same ServerName. The list is saved afterwards, so the file holds the
        /// probed entry.
        /// </summary>
        private async Task EditServerExecute(ServerInfoViewModel serverInfo)
        {
            var messageResult = await
                Messenger.Default.SendAsync(new AddEditServerInfoMessage(serverInfo)).ConfigureAwait(true);

            if (messageResult.Success)
            {
                var newServerInfoViewModel = messageResult.Result;
                await UpdateServerInfo(newServerInfoViewModel).ConfigureAwait(false);
                lock (_locker)
                {
                    WriteServerInfos();
                }
            }
        }

        /// <summary>
        /// Callers hold _locker, so ToList takes a stable snapshot. Only UserFriendlyException is
        /// turned into an error message; other exceptions reach the caller.
        /// </summary>
        private void WriteServerInfos()
        {
            try
            {
                _serverInfoService.WriteServerInfosToFile(ServerInfos.ToList());
            }
            catch (UserFriendlyException userFriendlyException)
            {
                Messenger.Default.Send(new TextMessage(
                                           userFriendlyException.Message,
                                           ResHelper<Res>.Get("LauncherView.Error"),
                                           MessageButton.Ok, MessageBoxImage.Error));
            }
        }

        public LanguageCode? SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                // Set returns true only when the value changes, so choosing the current language
                // again does nothing. A null value keeps the current locale.
                if (Set(ref _selectedLanguage, value))
                {
                    if (value != null)
                    {
                        var code = value.Value;

                        var uiLanguage = LanguageHelper.NormalizeLanguageCode(code);

                        if (!uiLanguage.Equals(UiLanguage, StringComparison.OrdinalIgnoreCase))
                        {
                            UiLanguage = uiLanguage;
                        }

                        // Switches resources, the help provider and the saved setting on every
                        // non-null change, even when UiLanguage already matched.
                        ResHelper<Res>.ChangeLocale(uiLanguage);

                        LanguageHelper.SetHelpProvider(code);
                        LanguageHelper.SaveUiLanguage(code);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the whole launch on the thread pool under RunTaskAsync's token. The server's admin
        /// client version is read fresh from the server rather than taken from the last probe.
        /// </summary>
        private async Task LaunchAdminClientExecute(ServerInfoViewModel selectedHost)
        {
            await RunTaskAsync(
                async token => await Task.Run(() =>
                {
                    var serverInfoViewModel = _serverInfoService.ReadServerInfoFromServer(selectedHost.ServerName, selectedHost.ServerPort);
                    if (!_adminClientService.IsSupportedVersion(serverInfoViewModel.LastAdminClientVersion))
                    {
                        string text = string.Format(CultureInfo.InvariantCulture,
                            ResHelper<Res>.Get("LauncherView.UnsupportedAdminClientVersionErrorMessage"),
                            serverInfoViewModel.LastAdminClientVersion, AppConfiguration.MinSupportedAdminClientVersion);

                        string caption = ResHelper<Res>.Get("LauncherView.UnsupportedAdminClientVersionTitle");

                        // Task.Result blocks this worker thread until the message returns its
                        // result. If that result reports success, the method returns without
                        // launching.
                        var messageResult = Messenger.Default.Send(new TextMessage(
                                                                       text,
                                                                       caption,
                                                                       MessageButton.Ok,
                                                                       MessageBoxImage.None)).Task.Result;

                        if (messageResult.Success)
                        {
                            return;
                        }
                    }

                    // The || short-circuits, so a download happens only when the required version
                    // is not already present locally. A failed download returns false and nothing
                    // is launched.
                    if (_adminClientService.IsAdminClientVersionExistent(serverInfoViewModel.LastAdminClientVersion) || DownloadAdminClient(_mapper.Map<ServerInfo>(selectedHost)))
                    {
                        // SelectedLanguage is nullable, so with no selection ToString yields an
                        // empty string.
                        _adminClientService.ExecuteAdminClient(serverInfoViewModel.LastAdminClientVersion, serverInfoViewModel.ServerName,
                                                               serverInfoViewModel.ServerPort,
                                                               SelectedLanguage.ToString());
                    }
                }, token)).ConfigureAwait(false);
        }

        public bool IsDownloading
        {
            get => _isDownloading;
            private set { Set(ref _isDownloading, value); }
        }

        /// <summary>
        /// Looks the entry up by name instead of trusting the argument, because probes replace
        /// entries and a bound item can be an older instance. A missing entry disables the command.
        /// </summary>
        private bool LaunchAdminClientCanExecute(ServerInfoViewModel infoViewModel)
        {
            // SingleOrDefault throws if two saved entries share a name, so names are expected to
            // be unique. The lock keeps probes from replacing entries meanwhile.
            lock (_locker)
            {
                var selectedServerInfo = ServerInfos.SingleOrDefault(s => s.ServerName.Equals(infoViewModel.ServerName, StringComparison.Ordinal));

                return selectedServerInfo != null && selectedServerInfo.IsConnectedSuccessFully;
            }
        }

        /// <summary>
        /// Returns true after a successful download and false after any exception, which is shown
        /// to the user and logged. Invoke runs synchronously, so IsDownloading is true before the
        /// download starts and false again on both paths.
        /// </summary>
        private bool DownloadAdminClient(ServerInfo selectedHost)
        {
            var notDownloadedMsg = ResHelper<Res>.Get("LauncherView.DownloadError");

            try
            {
                UiThreadDispatcher.Invoke(() => IsDownloading = true);
                string path = _adminClientService.DownloadAdminClient(selectedHost, AppConfiguration.AdminClientDownloadExcludeDirectoryPath);
                UiThreadDispatcher.Invoke(() => IsDownloading = false);

                _log.Info(@"Download Admin " + path + @" success!");
            }
            catch (Exception e)
            {
                Messenger.Default.Send(new TextMessage(notDownloadedMsg,
                                                        ResHelper<Res>.Get("LauncherView.Error"),
                                                        MessageButton.Ok, MessageBoxImage.Error));
                _log.LogError(@"Download Admin failed msg: " + e.Message);
                UiThreadDispatcher.Invoke(() => IsDownloading = false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// With no available languages, LanguageItems stays empty and SelectedLanguage stays null.
        /// Otherwise every language becomes a combo entry and the saved choice is restored through
        /// the setter, which saves it again.
        /// </summary>
        private void SelectLanguage()
        {
            var availableLanguages = LanguageHelper.GetAvailableLanguages();

            if (availableLanguages.Count < 1)
            {
                return;
            }

            foreach (var availableLanguage in availableLanguages)
            {
                LanguageItems.Add(new ComboBoxEntry(availableLanguage, LanguageCodeConverter.GetResourceID(availableLanguage),
                                                    _ctrlRes));
            }

            SelectedLanguage = LanguageHelper.ReadUiLanguage();
        }
    }
}
