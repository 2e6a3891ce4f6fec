using System;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    /// <summary>
    /// A weak event handler: the handler to subscribe, and the target it holds weakly.
    /// </summary>
    public interface IWeakEventHandler<TE>
        where TE : EventArgs
    {
        EventHandler<TE> Handler { get; }

        object Target { get; }
    }
}
