/*
 * Reads and writes the saved server list as a file, and builds a server's view model either from a
 * host and port or from a saved entry.
 */
using System.Collections.Generic;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Services
{
    public interface IServerInfoService
    {
        List<UserServerInfo> ReadServerInfosFromFile();

        void WriteServerInfosToFile(List<ServerInfoViewModel> serverInfoViewModels);

        ServerInfoViewModel ReadServerInfoFromServer(string serverHostNameOrIp, int port);

        ServerInfoViewModel ReadServerInfo(UserServerInfo userServerInfo);
    }
}
