/*
 * Downloads an admin client build from a server into a per-version local folder, checks which
 * versions are present locally, and starts a chosen version as a separate process.
 * DownloadAdminClient returns the server's version string, which also names the folder.
 * ExecuteAdminClient and IsAdminClientVersionExistent later find that folder through
 * Version.ToString(), so the two strings must match. GetPathInsideDirectory guards each path built
 * from server-supplied names so that writes stay under the versions folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Dalnolio.AntiVirus.Business.AdminLauncher.Constants;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Wcf;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models;
using Dalnolio.AntiVirus.Business.AdminLauncher.MmsServices.Legacy;
using Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Services
{
	public class AdminClientService : IAdminClientService
	{
		private readonly WcfFactory _wcfFactory;

		private readonly ILog _log;

		/// <summary>
		/// Both values are copied from AppConfiguration once, at construction.
		/// </summary>
		private readonly string _absoluteAdminClientAppVersionsPath;
		private readonly string _adminClientExecutableFileName;

		public AdminClientService(WcfFactory wcfFactory, ILog log)
		{
			this._wcfFactory = wcfFactory;
			this._log = log;

			this._absoluteAdminClientAppVersionsPath = AppConfiguration.AbsoluteAdminClientAppVersionsPath;
			this._adminClientExecutableFileName = AppConfiguration.AdminClientExecutableFileName;
		}

		/// <summary>
		/// Download AdminClient from the selected server
		/// </summary>
		public string DownloadAdminClient(ServerInfo selectedHost, string excludeDirectoryPath)
		{
			if (selectedHost == null)
			{
				throw new ArgumentNullException(nameof(selectedHost));
			}

			MmsServiceAdmin client = this._wcfFactory.CreateChannel<MmsServiceAdmin>(selectedHost.ServerName, selectedHost.ServerPort);
			MmsFileServiceAdmin fileClient = this._wcfFactory.CreateChannel<MmsFileServiceAdmin>(selectedHost.ServerName, selectedHost.ServerPort);
			// Failures here or in the folder reset below propagate without cleanup, because the
			// try block starts only after the folder exists.
			string remoteAdminUpdateVersion = client.GetMmsInfo().AdminUpdateVersion;
			DirectoryInfo localDirInfoAdmin = new DirectoryInfo(GetPathInsideDirectory(AppConfiguration.AbsoluteAdminClientAppVersionsPath, remoteAdminUpdateVersion));

			// Any earlier copy of this version is deleted and the folder recreated, so each
			// download starts from an empty folder.
			if (localDirInfoAdmin.Exists)
			{
				localDirInfoAdmin.Delete(true);
			}

			localDirInfoAdmin.Create();

			try
			{
				foreach (string remoteFileAdmin in client.GetUpdateFileList(new GetUpdateFileListParamContract() { Type = ClientType.Admin }).Files)
				{
					DirectoryInfo localDirInfo = localDirInfoAdmin;
					string localFileName = remoteFileAdmin;

					//Split by "__" to recreate app local directory structure
					if (remoteFileAdmin.Contains("__"))
					{
						// Example: "de__Res__a.dll" gives the parts "de", "Res" and "a.dll", so
						// the folder is "de\Res" and the file is "a.dll". Empty pieces from
						// doubled or leading separators are dropped.
						string[] parts = remoteFileAdmin.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
						string localDirRelPath = Path.Combine(parts.Take(parts.Length - 1).ToArray());

                        // A file is skipped only when its whole folder path equals
                        // excludeDirectoryPath, ignoring case. Files in its subfolders and files
                        // without "__" are still downloaded, and a null exclude path skips
                        // nothing.
                        if(localDirRelPath.Equals(excludeDirectoryPath, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

						localDirInfo = Directory.CreateDirectory(GetPathInsideDirectory(localDirInfoAdmin.FullName, localDirRelPath));
						localFileName = parts.Last();
					}

					using (var fileStream = fileClient.GetUpdateFile(new GetUpdateFileParamContract()
					{
						Type = ClientType.Admin,
						FileName = remoteFileAdmin
					}))
					{
						// localDirInfo.FullName is absolute, so Path.Combine yields that absolute
						// path, and GetPathInsideDirectory only checks that it still lies under
						// the version folder.
						using (FileStream fs = File.Create(GetPathInsideDirectory(localDirInfoAdmin.FullName, Path.Combine(localDirInfo.FullName, localFileName))))
						{
							fileStream.CopyTo(fs);
						}
					}
				}
			}
			catch
			{
				// A failure in the file loop removes the partly written version folder before the
				// exception is rethrown, so a half-downloaded version is not left behind.
				localDirInfoAdmin.Delete(true);
				throw;
			}

			return remoteAdminUpdateVersion;
		}

		/// <summary>
		/// Launch AdminClient
		/// </summary>
		public void ExecuteAdminClient(Version adminClientVersion, string serverName, int serverPort, string language)
		{
			if (adminClientVersion == null)
			{
				// A null version returns silently. A version without its folder and executable
				// throws, while bad arguments and start failures are only logged.
				return;
			}

			string exePathAdmin = Path.Combine(this._absoluteAdminClientAppVersionsPath, adminClientVersion.ToString(), AppConfiguration.AdminClientExecutableFileName);
			if (!this.IsAdminClientVersionExistent(adminClientVersion))
			{
				throw new Exception($"Admin Client Version {adminClientVersion} not found.");
			}

			// The arguments are joined with spaces and not quoted, so whitespace or a quote in
			// either value would split or shift them. Such values are logged and the launch is
			// skipped.
			if (ContainsArgumentBreak(serverName) || ContainsArgumentBreak(language))
			{
				this._log.LogError("Execute exception: invalid launch argument.");
				return;
			}

			try
			{
				string serverPortArg = string.Empty;
				// The port is appended only when it differs from the default, e.g. "host:8000".
				if(serverPort != MmsConstants.DefaultAdminPort)
				{
					serverPortArg = ":" + serverPort;
				}

				ProcessStartInfo si = new ProcessStartInfo();
				si.FileName = exePathAdmin;
				si.WorkingDirectory = Path.Combine(this._absoluteAdminClientAppVersionsPath, adminClientVersion.ToString());
				// Example: server "srv", port 8000 and language "en" give
				// "/loginserverhost=srv:8000 /loginserverlanguage=en".
				si.Arguments = string.Join(" ", "/loginserverhost=" + serverName + serverPortArg, "/loginserverlanguage=" + language);
				Process.Start(si);
			}
			catch(Exception ex)
			{
				this._log.LogError("Execute exception: " + ex.Message);
			}
		}

		private static bool ContainsArgumentBreak(string value)
		{
			return !string.IsNullOrEmpty(value) && value.Any(c => char.IsWhiteSpace(c) || c == '"');
		}

		private static string GetPathInsideDirectory(string baseDirectory, string relativePath)
		{
			// An empty base falls back to the current directory. The trailing separator keeps a
			// sibling such as "C:\AppsOld" from matching the prefix "C:\Apps\".
			string root = Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			// Example: base "C:\Apps" with relative "..\x" resolves to "C:\x", which lacks the
			// prefix "C:\Apps\" and throws InvalidDataException.
			string fullPath = Path.GetFullPath(Path.Combine(root, relativePath));
			if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
			{
				throw new InvalidDataException($"Path '{relativePath}' is outside of '{root}'.");
			}

			return fullPath;
		}

		public bool IsAdminClientVersionExistent(Version adminClientVersion)
		{
			if(adminClientVersion == null)
			{
				return false;
			}

			string absoluteAdminClientVersionPath = Path.Combine(this._absoluteAdminClientAppVersionsPath, adminClientVersion.ToString());
			string exePathAdmin = Path.Combine(absoluteAdminClientVersionPath, this._adminClientExecutableFileName);
			// A version counts as present only when both its folder and its executable exist.
			return Directory.Exists(absoluteAdminClientVersionPath) && File.Exists(exePathAdmin);
		}

		public bool IsSupportedVersion(Version adminClientVersion)
        {
			return adminClientVersion >= AppConfiguration.MinSupportedAdminClientVersion;
        }

	}
}
