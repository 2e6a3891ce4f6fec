/*
 * Defines the admin client calls: download a server's client version, start a version for a server
 * and language, and check a version locally or against the minimum.
 */
using System;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Services
{
	public interface IAdminClientService
	{
		string DownloadAdminClient(ServerInfo selectedHost, string excludeDirectoryPath);

		void ExecuteAdminClient(Version adminClientVersion, string serverName, int serverPort, string language);

		bool IsAdminClientVersionExistent(Version adminClientVersion);

		bool IsSupportedVersion(Version adminClientVersion);
	}
}
