/*
 * Tests the admin client service against the server double: downloading a version into its own
 * folder, leaving out an excluded folder, refusing file names that leave that folder, starting the
 * client with the login arguments, and comparing versions with the configured minimum.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Dalnolio.AntiVirus.Business.AdminLauncher;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models;
using Dalnolio.AntiVirus.Business.AdminLauncher.Services;
using Xunit;

namespace AdminLauncher.Tests
{
    public class AdminClientServiceTests
    {
        private static readonly string VersionDir = Path.Combine(AppConfiguration.AbsoluteAdminClientAppVersionsPath, "4.2.1.0");

        [Fact]
        public void DownloadsTheServersVersionAndStartsItsAdminExe()
        {
            using (var launcher = new Launcher())
            {
                // The test's own script stands in for Admin.exe and records its arguments.
                launcher.Server.UpdateFiles["Admin.exe"] = "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args.txt\"\n";
                // A double underscore in an update file name stands for a folder separator, so
                // "a__b" ends up as the file b in folder a.
                launcher.Server.UpdateFiles["a__b"] = "b";
                // This file would go into Settings, which is passed as the excluded folder, so
                // that folder is never created.
                launcher.Server.UpdateFiles["Settings__user.config"] = "s";
                var service = launcher.Resolve<IAdminClientService>();

                Assert.Equal("4.2.1.0", service.DownloadAdminClient(new ServerInfo { ServerName = "srv1", ServerPort = 8000 }, "Settings"));

                Assert.Equal("b", File.ReadAllText(Path.Combine(VersionDir, "a", "b")));
                Assert.False(Directory.Exists(Path.Combine(VersionDir, "Settings")));
                Assert.True(service.IsAdminClientVersionExistent(new Version(4, 2, 1, 0)));
                Process.Start("chmod", "+x " + Path.Combine(VersionDir, "Admin.exe")).WaitForExit();

                service.ExecuteAdminClient(new Version(4, 2, 1, 0), "srv1", 8000, "de");

                var args = Path.Combine(VersionDir, "args.txt");
                // The client runs as a separate process that is not awaited, so the test polls for
                // its output up to 100 times at 100 ms, about 10 seconds.
                for (var i = 0; i < 100 && !File.Exists(args); i++)
                {
                    Thread.Sleep(100);
                }
                // echo joins the arguments with a space and ends with a newline, so this string
                // shows both arguments in their order.
                Assert.Equal("/loginserverhost=srv1:8000 /loginserverlanguage=de\n", File.ReadAllText(args));
            }
        }

        [Fact]
        public void ANameThatClimbsOutOfTheVersionFolderIsRefusedAndThePartialDownloadRemoved()
        {
            using (var launcher = new Launcher())
            {
                launcher.Server.UpdateFiles["Admin.exe"] = "x";
                launcher.Server.UpdateFiles["..__..__evil.txt"] = "x";

                Assert.Throws<InvalidDataException>(() => launcher.Resolve<IAdminClientService>().DownloadAdminClient(new ServerInfo { ServerName = "srv1", ServerPort = 7182 }, "Settings"));

                // A failed download leaves no version folder behind.
                Assert.False(Directory.Exists(VersionDir));
                Assert.False(File.Exists(Path.Combine(AppConfiguration.AbsoluteAdminClientAppVersionsPath, "..", "evil.txt")));
            }
        }

        [Fact]
        public void AnUnreachableServersOwnErrorReachesTheCaller()
        {
            using (var launcher = new Launcher())
            {
                launcher.Server.DownHosts.Add("down");

                // The double's own exception reaches the caller as it is, not wrapped in another
                // exception.
                Assert.Throws<EndpointNotFoundException>(() => launcher.Resolve<IAdminClientService>().DownloadAdminClient(new ServerInfo { ServerName = "down", ServerPort = 7182 }, "Settings"));
            }
        }

        [Fact]
        public void IsSupportedVersionComparesWithTheConfiguredMinimum()
        {
            // Both dependencies are null, since the version check uses neither.
            var service = new AdminClientService(null, null);

            Assert.True(service.IsSupportedVersion(AppConfiguration.MinSupportedAdminClientVersion));
            Assert.False(service.IsSupportedVersion(new Version(3, 9, 9, 9)));
            // A null version is reported as unsupported rather than throwing.
            Assert.False(service.IsSupportedVersion(null));
        }
    }
}
