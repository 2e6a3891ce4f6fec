using System;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    /// <summary>
    /// Removes a handler from the event it was added to.
    /// </summary>
    public delegate void UnregisterEventHandler<TE>(EventHandler<TE> eventHandler)
        where TE : EventArgs;
}
