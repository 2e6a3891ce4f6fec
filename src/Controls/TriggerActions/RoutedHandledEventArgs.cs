using System.Windows;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.TriggerActions
{
    /// <summary>
    /// Extension of the routed event to allow the eventargs to be marked as handled.
    /// Used primarly when rising an event to determine if an other event should trigger.
    /// I.e. the datagrid event can be raised, but if the underlying object is not the
    /// intended target (ex. a grid column header)
    /// </summary>
    public class RoutedHandledEventArgs : RoutedPropertyChangedEventArgs<object>
    {
        /// <summary>
        /// Handled comes from RoutedEventArgs, so a handler that sets it tells later handlers to
        /// skip the event.
        /// </summary>
        public RoutedHandledEventArgs(object oldValue, object newValue, RoutedEvent routedEvent)
            : base(oldValue, newValue, routedEvent)
        {
        }

        public RoutedHandledEventArgs(object oldValue, object newValue)
            : base(oldValue, newValue)
        {
        }
    }
}
