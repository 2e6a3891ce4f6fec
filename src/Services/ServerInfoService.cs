/*
 * Keeps the user's server list and fetches each server's live status. ReadAllServerInfos loads
 * UserServerInfo entries from a JSON file beside the application. ReadServerInfos then sends each
 * entry through ReadServerInfo and ReadServerInfoFromServer, which call the admin service and map
 * a ServerInfo to a ServerInfoViewModel. WriteServerInfosToFile maps view models back and
 * overwrites the same file. File errors are logged and rethrown as UserFriendlyException.
 * Connection errors never throw and produce a NoConnection entry instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;
using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
using Newtonsoft.Json;
using AutoMapper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Services
{
    public class ServerInfoService : IServerInfoService
    {
        private readonly WcfFactory _wcfFactory;
        private readonly IMapper _mapper;
        private readonly ILog _log;

        public ServerInfoService(WcfFactory wcfFactory, IMapper mapper, ILog log)
        {
            _wcfFactory = wcfFactory;
            _mapper = mapper;
            _log = log;
        }

        /// <summary>
        /// A missing file returns an empty list. A file that exists but cannot be parsed, or that
        /// parses to null, throws.
        /// </summary>
        public List<UserServerInfo> ReadServerInfosFromFile()
        {
            List<UserServerInfo> serverInfos = new List<UserServerInfo>();
            string serverInfoFile = Path.Combine(AppConfiguration.CurrentAppRootDirPath, AppConfiguration.ServerInfoFileName);
            if (File.Exists(serverInfoFile))
            {
                try
                {
                    serverInfos = JsonConvert.DeserializeObject<List<UserServerInfo>>(File.ReadAllText(serverInfoFile));
                    // Json.NET returns null rather than throwing for content such as the literal
                    // text null. Without this check a null list would reach ReadServerInfos and
                    // silently yield no servers.
                    if (serverInfos == null)
                    {
                        //server infos exits and cannot be read (file is corrupt)
                        throw new Exception("Server infos couldn't be deserialized, JSON file is corrupt");
                    }
                }
                catch (Exception exception)
                {
                    _log.ErrorException("Server infos couldn't be read", exception);
                    // The underlying exception is only logged. The user sees the resource text
                    // formatted with the file path.
                    throw new UserFriendlyException(
                        string.Format(System.Globalization.CultureInfo.InvariantCulture, ResHelper<Res>.Get("LauncherView.CannotReadDataFromFileMessage"), serverInfoFile));
                }
            }
            return serverInfos;
        }

        public void WriteServerInfosToFile(List<ServerInfoViewModel> serverInfoViewModels)
        {
            // The mapping keeps only what UserServerInfo holds, so live state from the view models
            // is not written.
            List<UserServerInfo> userServerInfos = _mapper.Map<List<UserServerInfo>>(serverInfoViewModels);
            string serverInfoFile = Path.Combine(AppConfiguration.CurrentAppRootDirPath, AppConfiguration.ServerInfoFileName);
            try
            {
                string serializedServerInfos = JsonConvert.SerializeObject(userServerInfos);
                // A null mapping result serializes to the text null. Writing that would make the
                // next ReadServerInfosFromFile throw, so the write is refused instead.
                if (serializedServerInfos.Equals("null", StringComparison.Ordinal))
                {
                    throw new Exception("Couldn't serialize server infos");
                }
                // Replaces the whole file. Entries that are not in the list are lost.
                File.WriteAllText(serverInfoFile, serializedServerInfos);
            }
            catch (Exception exception)
            {
                _log.ErrorException("Couldn't write server info file", exception);
                throw new UserFriendlyException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, ResHelper<Res>.Get("LauncherView.CannotWriteDataToFileMessage"), serverInfoFile));
            }
        }

        /// <summary>
        /// Read server info from server
        /// </summary>
        /// <param name="serverHostNameOrIp">Server URI</param>
        /// <param name="port">Port to communicate with server</param>
        /// <returns>Returns empty server info if server couldn't be reached</returns>
        public ServerInfoViewModel ReadServerInfoFromServer(string serverHostNameOrIp, int port)
        {
            ServerInfo serverInfo;
            try
            {
                var proxy = _wcfFactory.CreateChannel<MmsServices.Legacy.MmsServiceAdmin>(serverHostNameOrIp, port);
                var mmsInfo = proxy.GetMmsInfo();
                // The state request carries an empty parameter object. Both calls go through the
                // same channel, one after the other.
                var state = proxy.GetServerState(new MmsServices.Legacy.GetServerStateParamContract());

                // Casting the nullable State throws when the server sends none. new Version throws
                // on a null or malformed AdminUpdateVersion, for example "abc", while "1.2"
                // parses. Either failure lands in the catch, so a reachable server is then
                // reported as NoConnection.
                serverInfo = new ServerInfo
                {
                    ServerName = serverHostNameOrIp,
                    ServerPort = port,
                    InternalServerVersion = mmsInfo.MmsVersion,
                    ServerState = (MmsProgress)state.State,
                    Error = state.Error,
                    LastAdminClientVersion = new Version(mmsInfo.AdminUpdateVersion)
                };
            }
            catch (Exception ex)
            {
                // LastAdminClientVersion stays null on this path, so consumers must allow for
                // that.
                serverInfo = new ServerInfo
                {
                    ServerName = serverHostNameOrIp,
                    ServerPort = port,
                    InternalServerVersion = string.Empty,
                    ServerState = MmsProgress.NoConnection,
                    Error = ResHelper<Res>.Get("LauncherView.NoConnectionToServer")
                };
                _log.ErrorException($"Failed to call MMS-WCF Service for {serverHostNameOrIp}", ex);
            }
            return _mapper.Map<ServerInfoViewModel>(serverInfo);
        }

        /// <summary>
        /// Reads server infos
        /// </summary>
        /// <param name="userServerInfos">Server infos containing server name, alias and port</param>
        public List<ServerInfoViewModel> ReadServerInfos(List<UserServerInfo> userServerInfos)
        {
            var serverInfos = new List<ServerInfoViewModel>();
            if (userServerInfos != null)
            {
                // Entries without a ServerName are skipped. Servers are queried one at a time, so
                // a slow or unreachable host delays every later one.
                foreach (var serverInfo in userServerInfos.Where(si => si.ServerName != null))
                {
                    serverInfos.Add(ReadServerInfo(serverInfo));
                }
            }
            return serverInfos;
        }

        /// <summary>
        /// Reads server info state
        /// </summary>
        /// <param name="userServerInfo">Server info containing server name, alias and port</param>
        public ServerInfoViewModel ReadServerInfo(UserServerInfo userServerInfo)
        {
            if (userServerInfo == null)
            {
                throw new ArgumentNullException(nameof(userServerInfo));
            }
            ServerInfoViewModel serverInfo = ReadServerInfoFromServer(userServerInfo.ServerName, userServerInfo.ServerPort);
            // ServerInfo has no alias, so the alias is copied onto the view model after mapping.
            serverInfo.ServerAlias = userServerInfo.ServerAlias;
            return serverInfo;
        }

        /// <summary>
        /// Reads server info file and communicates with the server to update the server states
        /// </summary>
        public List<ServerInfoViewModel> ReadAllServerInfos()
        {
            // Only a file problem can make this throw. Unreachable servers still yield entries.
            List<UserServerInfo> userServerInfos = ReadServerInfosFromFile();
            return ReadServerInfos(userServerInfos);
        }
    }
}
