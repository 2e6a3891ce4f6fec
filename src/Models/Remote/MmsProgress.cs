namespace Dalnolio.AntiVirus.Business.AdminLauncher.Models.Remote
{
    /// <summary>
    /// Progress state of a management server. Initialize is the default, meaning not yet read.
    /// </summary>
    public enum MmsProgress
    {
        Initialize = 0,
        None,
        Running,
        Stopped,
        Error,
        DbInSingleUserMode,
        DbPaused,
        NoConnection,
        NotAnMMS4Server,
        Unknown,
        Finished
    }
}
