namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.TriggerActions
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Helper class to contain the sender and eventargs of a raised event,
    /// together with the argument that is passed on to a command.
    /// </summary>
    public class MapEventArgs : IMapEventArgs
    {
        /// <summary>
        /// Gets or sets the sender.
        /// </summary>
        /// <value>
        /// The sender.
        /// </value>
        public object Sender { get; set; }

        /// <summary>
        /// Gets or sets the event args.
        /// </summary>
        /// <value>
        /// The event args.
        /// </value>
        public RoutedEventArgs EventArgs { get; set; }

        /// <summary>
        /// Gets or sets the command argument.
        /// </summary>
        /// <value>
        /// The command argument that will be sent from the command.
        /// </value>
        public object CommandArgument { get; set; }
    }
}
