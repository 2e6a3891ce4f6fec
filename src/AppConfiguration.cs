using System;
using System.Configuration;
using System.Globalization;
using System.IO;

namespace Dalnolio.AntiVirus.Business.AdminLauncher
{
    /// <summary>
    /// Every property re-reads the app settings on each access, so nothing is cached.
    /// MinSupportedAdminClientVersion throws if its key is missing or not a valid version string. A
    /// missing timeout key yields 0, since Convert.ToInt32 maps null to 0. If the relative versions
    /// path is rooted, Path.Combine returns it unchanged.
    /// </summary>
    public static class AppConfiguration
    {
        /// <summary>Relative Pfad zum Basisverzeichnis welches alle Admin Client-Versionen enthällt</summary>
        public static string RelativeAdminClientAppVersionsBaseDirPath =>
            ConfigurationManager.AppSettings.Get(nameof(RelativeAdminClientAppVersionsBaseDirPath));

        /// <summary>Name der Datei welche die Serverinformationen (Host Adresse etc.) enthällt</summary>
        public static string ServerInfoFileName => ConfigurationManager.AppSettings.Get(nameof(ServerInfoFileName));

        /// <summary>Absoluter Pfad des Arbeitsverzeichnis</summary>
        public static string CurrentAppRootDirPath => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Absoluter Pfad des Basisverzeichnisses welches alle Admin Client-Versionen enthällt</summary>
        public static string AbsoluteAdminClientAppVersionsPath =>
            Path.Combine(CurrentAppRootDirPath, RelativeAdminClientAppVersionsBaseDirPath);

        /// <summary>AdminLauncher Unterverzeichnis welches von der Verteilung ausgenommen ist</summary>
        public const string AdminClientDownloadExcludeDirectoryPath = "Settings";

        /// <summary>Name der ausführbaren AdminClient Datei</summary>
        public static string AdminClientExecutableFileName => "Admin.exe";

        /// <summary>Minimell unterstützte AdminClient Version</summary>
        public static Version MinSupportedAdminClientVersion =>
            new Version(ConfigurationManager.AppSettings.Get(nameof(MinSupportedAdminClientVersion)));

        /// <summary>TCP connect timeout in Millisekunden</summary>
        public static int TcpConnectTimeoutInMilliseconds =>
            Convert.ToInt32(ConfigurationManager.AppSettings.Get(nameof(TcpConnectTimeoutInMilliseconds)), CultureInfo.InvariantCulture);
    }
}
