/*
 * Checks how server state values map to the busy and error flags, both on the state contract and
 * on the server info view model, including the change notices the view model raises for its
 * derived flags.
 */
using System.Collections.Generic;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;
using Xunit;

namespace AdminLauncher.Tests
{
    public class StateTests
    {
        /// <summary>
        /// Null and Running are neither busy nor an error. Stopped and DbInSingleUserMode are
        /// errors. Only Finished counts as busy.
        /// </summary>
        [Theory]
        [InlineData(null, false, false)]
        [InlineData(MmsProgress.Running, false, false)]
        [InlineData(MmsProgress.Stopped, false, true)]
        [InlineData(MmsProgress.DbInSingleUserMode, false, true)]
        [InlineData(MmsProgress.Finished, true, false)]
        public void ServerStateBusyAndError(MmsProgress? state, bool busy, bool error)
        {
            var contract = new ServerStateDataContract { State = state };

            Assert.Equal(busy, contract.IsBusy);
            Assert.Equal(error, contract.HasError);
        }

        [Fact]
        public void ServerInfoIsInitUntilReadAndAnErrorTextMakesItAnError()
        {
            var serverInfo = new ServerInfoViewModel();
            var changed = new List<string>();
            serverInfo.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // A new view model with no state and no error text starts in the init state.
            Assert.True(serverInfo.IsInitState);
            Assert.False(serverInfo.HasError);

            serverInfo.Error = "failed";
            Assert.False(serverInfo.IsInitState);
            Assert.True(serverInfo.HasError);
            // Setting Error also raises notices for the derived IsInitState and HasError, so bound
            // views refresh them.
            Assert.Contains(nameof(ServerInfoViewModel.IsInitState), changed);
            Assert.Contains(nameof(ServerInfoViewModel.HasError), changed);

            serverInfo.Error = null;
            serverInfo.ServerState = MmsProgress.Error;
            // With no error text, the state MmsProgress.Error does not count as HasError, while
            // NoConnection does, and NoConnection also clears IsConnectedSuccessFully.
            Assert.False(serverInfo.HasError);
            serverInfo.ServerState = MmsProgress.NoConnection;
            Assert.True(serverInfo.HasError);
            Assert.False(serverInfo.IsConnectedSuccessFully);
        }
    }
}
