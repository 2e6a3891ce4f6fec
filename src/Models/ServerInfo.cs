/*
 * UserServerInfo is what gets persisted per server: name, alias and port. ServerInfo is built from
 * the server's replies and has no alias field.
 */
using System;
using Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Models
{
    public class UserServerInfo
    {
        public string ServerName { get; set; }
        public string ServerAlias { get; set; }
        public int ServerPort { get; set; }
    }

    public class ServerInfo
    {
        public string ServerName { get; set; }
        public string InternalServerVersion { get; set; }
        public MmsProgress ServerState { get; set; }
        public string Error { get; set; }
        public Version LastAdminClientVersion { get; set; }
        public int ServerPort { get; set; }
    }
}
