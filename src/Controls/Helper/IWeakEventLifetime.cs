namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    public interface IWeakEventLifetime
    {
        /// <summary>
        /// Unregisters the handler once its target has been collected; true if it did.
        /// </summary>
        bool UnregisterIfNecessary();
    }
}
