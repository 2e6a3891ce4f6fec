/*
 * Stands in for the management server inside the test process. Register puts two channel-making
 * delegates and one channel factory into the Unity container, and every channel they make answers
 * from this double's settable properties, read at call time. Channels from the delegates are
 * marked not fresh and channels from FreshChannelFactory are marked fresh. Before each answering
 * call, Connect checks that flag against DownHosts and FlakyHosts and throws
 * EndpointNotFoundException for a refused host. Tests change these sets and values before
 * resolving a service, and operations they don't use throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Unity;

namespace AdminLauncher.Tests
{
    /// <summary>
    /// In-process test double of the management server, registered where the program registers
    /// its channel delegates. Hosts in DownHosts refuse every channel; hosts in FlakyHosts refuse
    /// the first channel and answer on the fresh one that WcfProxyInterceptor asks for.
    /// </summary>
    internal sealed class ManagementServerDouble
    {
        /// <summary>
        /// Returned by GetMmsInfo; ServerInfoServiceTests expects the service to turn this default
        /// into the version text "4.2.1 ".
        /// </summary>
        public string MmsVersion { get; set; } = "4.2.1 (64bit)";
        public string AdminUpdateVersion { get; set; } = "4.2.1.0";
        public MmsProgress State { get; set; } = MmsProgress.Finished;
        /// <summary>
        /// Entries are compared with the host part of the endpoint URI, so they must match that
        /// text exactly.
        /// </summary>
        public HashSet<string> DownHosts { get; } = new HashSet<string>();
        public HashSet<string> FlakyHosts { get; } = new HashSet<string>();
        /// <summary>
        /// Keys are the names GetUpdateFileList lists; values are the text GetUpdateFile returns as
        /// UTF-8 bytes.
        /// </summary>
        public Dictionary<string, string> UpdateFiles { get; } = new Dictionary<string, string>();

        public void Register(IUnityContainer container)
        {
            // Both delegates build channels that are not fresh, so a flaky host refuses them.
            // Channel implements both contracts, so one class serves both registrations.
            container.RegisterInstance<Func<EndpointAddress, MmsServiceAdmin>>(address => new Channel(this, address, false));
            container.RegisterInstance<Func<EndpointAddress, MmsFileServiceAdmin>>(address => new Channel(this, address, false));
            // Registered as one instance, so every resolution gets the same factory, and each
            // channel it makes is fresh.
            container.RegisterInstance<ChannelFactory<MmsServiceAdmin>>(new FreshChannelFactory(this));
        }

        private sealed class FreshChannelFactory : ChannelFactory<MmsServiceAdmin>
        {
            private readonly ManagementServerDouble _server;

            /// <summary>
            /// The binding only satisfies the base constructor; the override below returns a
            /// Channel without using it.
            /// </summary>
            public FreshChannelFactory(ManagementServerDouble server) : base(new NetTcpBinding())
            {
                _server = server;
            }

            /// <summary>
            /// The via argument is ignored, and the host comes from address alone.
            /// </summary>
            public override MmsServiceAdmin CreateChannel(EndpointAddress address, Uri via)
            {
                return new Channel(_server, address, true);
            }
        }

        private sealed class Channel : MmsServiceAdmin, MmsFileServiceAdmin
        {
            private readonly ManagementServerDouble _server;
            private readonly string _host;
            private readonly bool _fresh;

            public Channel(ManagementServerDouble server, EndpointAddress address, bool fresh)
            {
                _server = server;
                // Only the host is kept, so port and path make no difference: ports 7182 and 8000
                // on the same host behave alike.
                _host = address.Uri.Host;
                _fresh = fresh;
            }

            private void Connect()
            {
                // A host in DownHosts throws on any channel. A host only in FlakyHosts throws on a
                // delegate channel but answers on a fresh one. Any other host always answers.
                if (_server.DownHosts.Contains(_host) || (!_fresh && _server.FlakyHosts.Contains(_host)))
                {
                    throw new EndpointNotFoundException("No server listens on " + _host);
                }
            }

            public GetMmsInfoResultContract GetMmsInfo()
            {
                Connect();
                return new GetMmsInfoResultContract { MmsVersion = _server.MmsVersion, AdminUpdateVersion = _server.AdminUpdateVersion };
            }

            public ServerStateDataContract GetServerState(GetServerStateParamContract param)
            {
                Connect();
                return new ServerStateDataContract { State = _server.State };
            }

            public GetUpdateFileListResultContract GetUpdateFileList(GetUpdateFileListParamContract param)
            {
                Connect();
                // Names are listed in the dictionary's enumeration order.
                return new GetUpdateFileListResultContract { Files = new List<string>(_server.UpdateFiles.Keys).ToArray() };
            }

            public Stream GetUpdateFile(GetUpdateFileParamContract param)
            {
                Connect();
                // A name that is not a key makes the dictionary indexer throw
                // KeyNotFoundException.
                return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(_server.UpdateFiles[param.FileName]));
            }

            public DbPartialExportResult DbPartialExport(DbPartialExportParam request) => throw new NotSupportedException();
            public Task<DbPartialExportResult> DbPartialExportAsync(DbPartialExportParam request) => throw new NotSupportedException();
            public DbPartialImportResult DbPartialImport(DbPartialImportParam request) => throw new NotSupportedException();
            public Task<DbPartialImportResult> DbPartialImportAsync(DbPartialImportParam request) => throw new NotSupportedException();
            public Stream GetLocalFile(string fileName) => throw new NotSupportedException();
            public Task<Stream> GetLocalFileAsync(string fileName) => throw new NotSupportedException();
            public Task<Stream> GetUpdateFileAsync(GetUpdateFileParamContract param) => throw new NotSupportedException();
        }
    }
}
