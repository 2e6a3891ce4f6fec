namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    /// <summary>
    /// Buttons of a TextMessage's message box.
    /// </summary>
    public enum MessageButton
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel
    }
}
