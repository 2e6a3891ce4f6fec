/*
 * Starts the application by registering services, WCF clients, a mapper and view models in one
 * Unity container, then wiring messenger handlers. Before any window appears, it makes sure the
 * admin client versions directory exists and is writable. If that check fails, it shows an error
 * and shuts down with exit code -1; otherwise it resolves and shows the main window. The add/edit
 * server dialog is opened in response to messages and reports its outcome through the message's
 * callbacks. On exit, the window settings that the main window registered with are saved.
 */
using System.Globalization;
using System.Security.Principal;
using System.Windows;
using AutoMapper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Dialogs;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Extensions;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.IO;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;
using Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Dalnolio.AntiVirus.Business.AdminLauncher.Settings;
using Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;
using Unity;
using Unity.Lifetime;
using Unity.Interception;
using Unity.Resolution;

namespace Dalnolio.AntiVirus.Business.AdminLauncher
{
    /// <summary>
    ///     Interaktionslogik für "App.xaml"
    /// </summary>
    public partial class App : Application
    {
        /// <summary> Unity IOC-Container.</summary>
        private readonly IUnityContainer _container = new UnityContainer();

        /// <summary>
        ///     Gespeicherte Fenstereinstellungen.
        /// </summary>
        public WindowPlace WindowSettings { get; } = new WindowPlace("windowSettings.config");

        /// <summary>
        ///     Beim Applikationsstart.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Base startup runs first, before any registration or window creation.
            base.OnStartup(e);

            // Service registration
            _container.RegisterType<FileSystem>();
            _container.AddNewExtension<Interception>();
            _container.RegisterType<WcfFactory>();
            _container.RegisterType<IAdminClientService, AdminClientService>();
            _container.RegisterType<IServerInfoService, ServerInfoService>();

            // A single endpoint config object is both registered for injection and used to build
            // the bindings of both WCF clients, so they share its settings.
            var endpointConfig = new DefaultMmsEndpointConfig();
            _container.RegisterInstance<IEndpointConfig>(endpointConfig);

            // Register WCF Client
            _container.RegisterWcfClient<MmsServiceAdmin>(
                endpointConfig.CreateBinding(false),
                endpointConfig.EndpointBehavior);
            // The file service client differs from the one above only in the flag passed to
            // CreateBinding.
            _container.RegisterWcfClient<MmsFileServiceAdmin>(
                endpointConfig.CreateBinding(true),
                endpointConfig.EndpointBehavior);

            // Automapper
            var mapperConfiguration = new MapperConfiguration(mc => { mc.AddProfile<ModelMapperProfile>(); });

            // The mapper is built once from ModelMapperProfile, and the singleton lifetime hands
            // the same instance to every resolve.
            _container.RegisterInstance(mapperConfiguration.CreateMapper(), new SingletonLifetimeManager());

            // Logging
            _container.RegisterType<ILog, Log>();

            // View model registration
            _container.RegisterType<MainWindowViewModel>();
            _container.RegisterType<AddEditServerWindowViewModel>();

            // Register message actions
            Messenger.Default.Register<TextMessage>(DefaultActions.GetTextMessageAction());
            // Handlers are registered before the main window is shown, so messages sent from its
            // view model already have a receiver.
            Messenger.Default.Register<AddEditServerInfoMessage>(OpenAddServerInfoDialog);

            // The check runs after all registrations but before any window exists, so a failure
            // ends the application without showing the main window.
            if (SetupDownloadDirectory() == false)
            {
                var errorText = ResHelper<Res>.Get("LauncherView.CriticalError");
                MessageBox.Show(
                    string.Format(CultureInfo.InvariantCulture,
                        ResHelper<Res>.Get("LauncherView.CriticalErrorNoWriteAccessToDownloadFolder"),
                        AppConfiguration.AbsoluteAdminClientAppVersionsPath),
                    errorText,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                // Exit code -1 marks the failure, and the return keeps the main window from being
                // resolved.
                Shutdown(-1);
                return;
            }

            // Resolving through the container lets Unity supply the MainWindowViewModel
            // constructor parameter along with its registered dependencies.
            _container.Resolve<MainWindow>().Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            // Persists the placement of windows registered with WindowSettings, such as the main
            // window.
            WindowSettings.Save();
        }

        /// <summary>
        /// Returns false if the directory is not writable or if any exception occurs, for example
        /// while reading the configured path or creating the directory.
        /// </summary>
        private bool SetupDownloadDirectory()
        {
            var result = true;
            try
            {
                _container.Resolve<FileSystem>();
                var adminClientAppVersionsAbsoluteDirectoryPath = AppConfiguration.AbsoluteAdminClientAppVersionsPath;

                // The directory is only created when missing, and the write check runs in both
                // cases.
                if (FileSystem.Exists(adminClientAppVersionsAbsoluteDirectoryPath) == false)
                {
                    FileSystem.CreateDirectory(adminClientAppVersionsAbsoluteDirectoryPath);
                }
                if (FileSystem.HasWriteAccess(adminClientAppVersionsAbsoluteDirectoryPath) == false)
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }

            return result;
        }

        private void OpenAddServerInfoDialog(AddEditServerInfoMessage message)
        {
            // With no model the dialog is resolved normally; otherwise the message's model is
            // injected wherever a ServerInfoViewModel parameter is expected.
            var addEditServerWindow = message.ServerInfoModel == null
                ? _container.Resolve<AddEditServerWindow>()
                : _container.Resolve<AddEditServerWindow>(new ParameterOverride(typeof(ServerInfoViewModel),
                    message.ServerInfoModel));

            // Owning the dialog by the main window keeps it above that window while it is open.
            addEditServerWindow.Owner = Current.MainWindow;
            var dialogResult = addEditServerWindow.ShowDialog();
            // ShowDialog returns a nullable bool, so both false and null lead to the fail
            // callback.
            if (dialogResult == true)
            {
                message.CallSuccessCallback(addEditServerWindow.AddEditServerWindowViewModel
                    .AddEditServerInfoViewModel);
            }
            else
            {
                message.CallFailCallback(null);
            }
        }
    }
}
