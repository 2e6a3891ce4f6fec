namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    /// <summary>
    /// The button a TextMessage was answered with.
    /// </summary>
    public enum MessageResult
    {
        Ok,
        Cancel,
        Yes,
        No
    }
}
