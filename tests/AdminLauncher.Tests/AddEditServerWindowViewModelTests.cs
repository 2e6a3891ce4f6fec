/*
 * Tests the add and edit server dialog's view model, resolved through the Launcher container with
 * the server double behind it. Each test starts from a fresh list file, and validation of
 * NewServerName is checked against that list, against hosts the double treats as down, and against
 * the admin client version the server reports. Messages go through the static Messenger.Default,
 * so a test that registers there must deregister, and tests in this assembly run one after
 * another.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dalnolio.AntiVirus.Business.AdminLauncher;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;
using Unity;
using Unity.Resolution;
using Xunit;

namespace AdminLauncher.Tests
{
    public class AddEditServerWindowViewModelTests
    {
        /// <summary>
        /// GetErrors may give null when a property has no errors; this turns that into an empty
        /// array so that Assert.Empty and Assert.Equal can compare the errors.
        /// </summary>
        private static string[] NameErrors(AddEditServerWindowViewModel viewModel) =>
            (viewModel.GetErrors(nameof(AddEditServerWindowViewModel.NewServerName)) ?? new string[0]).Cast<string>().ToArray();

        [Fact]
        public async Task AddingAReachableNewServerClosesTheDialogWithAliasAndPort()
        {
            using (var launcher = new Launcher())
            {
                var closed = new TaskCompletionSource<bool>();
                // The handler plays the window: it completes the test's own task and then answers
                // the message with success, which completes the message's task as well.
                Messenger.Default.Register<CloseWindowMessage>(this, message =>
                {
                    closed.SetResult(true);
                    message.CallSuccessCallback(true);
                });
                try
                {
                    var viewModel = launcher.Resolve<AddEditServerWindowViewModel>();
                    viewModel.NewServerName = "srv2";
                    viewModel.NewServerAlias = "Two";
                    viewModel.Port = 8001;

                    // The command runs asynchronously, so its outcome is read from the close
                    // message awaited below and not right after this call.
                    Assert.True(viewModel.AddValidServerCommand.TryExecute());

                    // WhenAny against a 10 second delay turns a close message that never arrives
                    // into a failed assertion instead of a hung test.
                    Assert.Same(closed.Task, await Task.WhenAny(closed.Task, Task.Delay(10000)));
                    Assert.False(viewModel.IsInEditMode);
                    Assert.Equal("srv2", viewModel.AddEditServerInfoViewModel.ServerName);
                    Assert.Equal("Two", viewModel.AddEditServerInfoViewModel.ServerAlias);
                    Assert.Equal(8001, viewModel.AddEditServerInfoViewModel.ServerPort);
                }
                finally
                {
                    // Removes the handler from the static messenger even when an assertion fails,
                    // so that it never answers a later test's messages.
                    Messenger.Default.Deregister(this);
                }
            }
        }

        [Fact]
        public void AddingRefusesAListedHostAnUnreachableHostAndAnEmptyName()
        {
            using (var launcher = new Launcher())
            {
                // The list file is written directly as JSON holding one entry, srv1 on port 7182,
                // which the view model treats as the existing list.
                File.WriteAllText(Launcher.ServerInfoFile, "[{\"ServerName\":\"srv1\",\"ServerAlias\":null,\"ServerPort\":7182}]");
                // The double treats "down" as unreachable, so validating that name gives the
                // no-connection error.
                launcher.Server.DownHosts.Add("down");
                var viewModel = launcher.Resolve<AddEditServerWindowViewModel>();

                viewModel.NewServerName = "srv1";
                viewModel.Validate(null);
                Assert.Contains(ResHelper<Res>.Get("LauncherView.ServerHostIsAlreadyInList"), NameErrors(viewModel));
                Assert.False(viewModel.ModelIsValid);

                viewModel.NewServerName = "down";
                viewModel.Validate(null);
                // The error list holds exactly one entry, so the duplicate-host error from the
                // previous name is gone once the name changes.
                Assert.Equal(new[] { ResHelper<Res>.Get("LauncherView.NoConnectionToServer") }, NameErrors(viewModel));
                Assert.False(viewModel.ModelIsValid);

                // No Validate call follows: an empty name is reported at once and also disables
                // the add command.
                viewModel.NewServerName = "";
                Assert.NotEmpty(NameErrors(viewModel));
                Assert.False(((ICommand)viewModel.AddValidServerCommand).CanExecute(null));

                // A null entry means add mode too.
                var withoutEntry = new AddEditServerWindowViewModel(launcher.Resolve<IServerInfoService>(), launcher.Resolve<IAdminClientService>(), null);
                withoutEntry.NewServerName = "down";
                withoutEntry.Validate(null);
                Assert.Equal(new[] { ResHelper<Res>.Get("LauncherView.NoConnectionToServer") }, NameErrors(withoutEntry));
                Assert.False(withoutEntry.ModelIsValid);
            }
        }

        [Fact]
        public void EditingKeepsItsOwnNameButNotAnotherListedOne()
        {
            using (var launcher = new Launcher())
            {
                File.WriteAllText(Launcher.ServerInfoFile,
                    "[{\"ServerName\":\"srv1\",\"ServerAlias\":null,\"ServerPort\":7182},{\"ServerName\":\"srv2\",\"ServerAlias\":null,\"ServerPort\":7182}]");
                var entry = new ServerInfoViewModel { ServerName = "srv1", ServerAlias = "One", ServerPort = 8000 };
                // The ParameterOverride hands the entry to the constructor's ServerInfoViewModel
                // parameter, which puts the view model in edit mode; the other parameters still
                // come from the container.
                var viewModel = launcher.Container.Resolve<AddEditServerWindowViewModel>(new ParameterOverride(typeof(ServerInfoViewModel), entry));

                viewModel.Validate(null);
                Assert.True(viewModel.IsInEditMode);
                // The port comes from the entry being edited (8000), not from the list file's
                // 7182.
                Assert.Equal(8000, viewModel.Port);
                // srv1 is in the list, but it is the entry being edited, so it gives no duplicate
                // error.
                Assert.Empty(NameErrors(viewModel));
                Assert.True(viewModel.ModelIsValid);

                viewModel.NewServerName = "srv2";
                viewModel.Validate(null);
                Assert.Contains(ResHelper<Res>.Get("LauncherView.ServerHostIsAlreadyInList"), NameErrors(viewModel));
                Assert.False(viewModel.ModelIsValid);
            }
        }

        [Fact]
        public void TheServiceOnlyConstructorChecksTheVersionOfAReachableServer()
        {
            using (var launcher = new Launcher())
            {
                launcher.Server.AdminUpdateVersion = "3.0.0.0";
                var viewModel = new AddEditServerWindowViewModel(launcher.Resolve<IServerInfoService>()) { NewServerName = "srv2" };

                viewModel.Validate(null);

                // The expected message is the resource text formatted with the invariant culture,
                // the server's version and the configured minimum.
                Assert.Equal(new[] { string.Format(CultureInfo.InvariantCulture, ResHelper<Res>.Get("LauncherView.UnsupportedAdminClientVersionErrorMessage"),
                    "3.0.0.0", AppConfiguration.MinSupportedAdminClientVersion) }, NameErrors(viewModel));
                Assert.False(viewModel.ModelIsValid);
            }
        }
    }
}
