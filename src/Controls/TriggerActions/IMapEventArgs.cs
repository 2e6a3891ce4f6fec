namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.TriggerActions
{
    /// <summary>
    /// Marks the event data handed on to a command (see MapEventArgs).
    /// </summary>
    public interface IMapEventArgs
    {
    }
}
