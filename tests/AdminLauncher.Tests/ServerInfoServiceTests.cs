/*
 * Tests the server list service through a disposable Launcher harness. Its Server is a
 * ManagementServerDouble and its ServerInfoFile is where the saved list lives. The tests cover
 * reading the JSON list and asking each server, saving only three fields, and the errors for a
 * corrupt or missing file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;
using Xunit;

namespace AdminLauncher.Tests
{
    public class ServerInfoServiceTests
    {
        [Fact]
        public void ReadsTheSavedListAndAsksEachServer()
        {
            using (var launcher = new Launcher())
            {
                // "down" refuses every channel, so the second entry must come back as an error
                // while the first still reads, showing that one failing server doesn't stop the
                // whole read.
                launcher.Server.DownHosts.Add("down");
                File.WriteAllText(Launcher.ServerInfoFile,
                    "[{\"ServerName\":\"srv1\",\"ServerAlias\":\"One\",\"ServerPort\":7182},{\"ServerName\":\"down\",\"ServerAlias\":\"Two\",\"ServerPort\":8000}]");

                var infos = launcher.Resolve<ServerInfoService>().ReadAllServerInfos();

                Assert.Equal(2, infos.Count);
                Assert.Equal("One", infos[0].ServerAlias);
                // The double reports "4.2.1 (64bit)", and the expected value keeps the trailing
                // space, so this pins the exact text the service keeps.
                Assert.Equal("4.2.1 ", infos[0].ServerVersion);
                Assert.Equal(MmsProgress.Finished, infos[0].ServerState);
                Assert.True(infos[0].IsConnectedSuccessFully);
                Assert.Equal("4.2.1.0", infos[0].LastAdminClientVersion.ToString());
                Assert.Equal("down", infos[1].ServerName);
                // Name and port still come from the file even though that server could not be
                // reached.
                Assert.Equal(8000, infos[1].ServerPort);
                Assert.True(infos[1].HasError);
                // Compared with the localized resource rather than a fixed string, so the check
                // follows the resource text.
                Assert.Equal(ResHelper<Res>.Get("LauncherView.NoConnectionToServer"), infos[1].Error);
            }
        }
            [Fact]
        public void SavingWritesOnlyNameAliasAndPort()
        {
            using (var launcher = new Launcher())
            {
                var service = launcher.Resolve<IServerInfoService>();
                // The entry also sets version, state, error and client version, so the expected
                // JSON shows that those fields are left out.
                var entry = new ServerInfoViewModel
                {
                    ServerName = "srv1", ServerAlias = "One", ServerPort = 8000,
                    InternalServerVersion = "4.2.1", ServerState = MmsProgress.Finished, Error = "x", LastAdminClientVersion = new Version(4, 2)
                };

                service.WriteServerInfosToFile(new List<ServerInfoViewModel> { entry });

                Assert.Equal("[{\"ServerName\":\"srv1\",\"ServerAlias\":\"One\",\"ServerPort\":8000}]", File.ReadAllText(Launcher.ServerInfoFile));
                var saved = Assert.Single(service.ReadServerInfosFromFile());
                Assert.Equal("One", saved.ServerAlias);
            }
        }

        /// <summary>
        /// "null" is valid JSON but not a list, and the second input is a cut-off array; both must
        /// give the same UserFriendlyException.
        /// </summary>
        [Theory]
        [InlineData("null")]
        [InlineData("[{\"ServerName\":")]
        public void ACorruptListFileGivesTheReadErrorWithItsPath(string content)
        {
            using (var launcher = new Launcher())
            {
                File.WriteAllText(Launcher.ServerInfoFile, content);

                var error = Assert.Throws<UserFriendlyException>(() => launcher.Resolve<IServerInfoService>().ReadServerInfosFromFile());

                Assert.Equal(string.Format(ResHelper<Res>.Get("LauncherView.CannotReadDataFromFileMessage"), Launcher.ServerInfoFile), error.Message);
                // Checks that the path really appears, which the equality above would not catch if
                // the resource had no placeholder.
                Assert.Contains(Launcher.ServerInfoFile, error.Message);
            }
        }

        [Fact]
        public void AMissingListFileGivesAnEmptyList()
        {
            using (var launcher = new Launcher())
            {
                // No file is written in this test, so reading gives an empty list instead of
                // throwing.
                Assert.Empty(launcher.Resolve<IServerInfoService>().ReadServerInfosFromFile());
            }
        }
    }
}
