using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper
{
    /// <summary>
    ///     Short Life Event router.
    ///     Supports a "weak" EventHandler.
    /// </summary>
    public sealed class WeakEventHandler<T, TE> : IWeakEventHandler<TE>, IWeakEventLifetime
        where T : class
        where TE : EventArgs
    {
        private delegate void OpenEventHandler(T @this, object sender, TE e);

        private readonly WeakReference _targetRef;

        private readonly OpenEventHandler _openHandler;

        private readonly EventHandler<TE> _handler;

        private UnregisterEventHandler<TE> _unregister;

        EventHandler<TE> IWeakEventHandler<TE>.Handler => _handler;

        object IWeakEventHandler<TE>.Target => _targetRef.Target;

        public WeakEventHandler(EventHandler<TE> eventHandler, UnregisterEventHandler<TE> unregister)
        {
            if (eventHandler != null)
            {
                _targetRef = new WeakReference(eventHandler.Target);
                // An open instance delegate, so calling it does not keep the target alive through
                // the handler.
                _openHandler = (OpenEventHandler) Delegate.CreateDelegate(typeof(OpenEventHandler), null, eventHandler.Method);
            }

            _handler = Invoke;
            _unregister = unregister;
        }


        private void Invoke(object sender, TE e)
        {
            // T is the declaring type of the handler method, as set up by MakeGenericType in
            // MakeWeak.
            if (_targetRef.Target is T target)
            {
                _openHandler(target, sender, e);
            }
            else
            {
                // The weakly referenced object has been reclaimed by GC, 
                // autoregister our handler for removal.
                _unregister?.Invoke(_handler);
                // Cleared so the unregister callback runs at most once.
                _unregister = null;
            }
        }

        bool IWeakEventLifetime.UnregisterIfNecessary()
        {
            if (_targetRef.Target is T)
            {
                return false;
            }

            _unregister?.Invoke(_handler);
            _unregister = null;

            return true;
        }

        public static implicit operator EventHandler<TE>(WeakEventHandler<T, TE> weh)
        {
            return weh?._handler;
        }

        public EventHandler<TE> ToEventHandler(WeakEventHandler<T, TE> weh)
        {
            return weh?._handler;
        }
    }



    public static class WeakEventHandlerExtensions
    {
        /// <summary>
        /// Shared by all events and not synchronized; it holds WeakEventHandler instances only.
        /// </summary>
        private static readonly List<object> Events = new List<object>();

        /// <summary>
        ///     Removes the weak event handler registered for the target of the given handler. The lambda (or Action)
        ///     is called with the stored handler before it is removed.
        /// </summary>
        public static bool TryRemove<TE>(this EventHandler<TE> eventHandler, Action<EventHandler<TE>> found)
            where TE : EventArgs
        {
            if (eventHandler == null)
                throw new ArgumentNullException(nameof(eventHandler));

            if (eventHandler.Method.IsStatic || eventHandler.Target == null)
            {
                throw new ArgumentException("Only instance methods are supported.", nameof(eventHandler));
            }

            // Matches by target and event arguments, so only the first registration for that object
            // is removed, whichever handler or event with these arguments it was made for.
            foreach (var weh in Events.OfType<IWeakEventHandler<TE>>())
            {
                var target = weh.Target;

                // Skip if the Stored Target is null
                if (target == null)
                    continue;

                // found is the External Call we do before removing
                if (!eventHandler.Target.Equals(target))
                    continue;

                found?.Invoke(weh.Handler);

                // Removing inside foreach is safe only because the method returns right after.
                Events.Remove(weh);

                return true;
            }

            return false;
        }

        /// <summary>
        ///     The new static method to create a week event handler for an event.  This version accepts a lambda (or Action) that
        ///     allows you to perform custom code from within the event handler.
        /// </summary>
        public static EventHandler<TE> MakeWeak<TE>(this EventHandler<TE> eventHandler, UnregisterEventHandler<TE> unregister)
            where TE : EventArgs
        {
            if (eventHandler == null)
                throw new ArgumentNullException(nameof(eventHandler));

            if (eventHandler.Method.IsStatic || eventHandler.Target == null)
            {
                throw new ArgumentException("Only instance methods are supported.", nameof(eventHandler));
            }

            var wehType = typeof(WeakEventHandler<,>).MakeGenericType(eventHandler.Method.DeclaringType, typeof(TE));

            var weh = Activator.CreateInstance(wehType, eventHandler, unregister) as IWeakEventHandler<TE>;

            // Perform clean up
            // Anything that does not have a valid target must be removed
            Events.RemoveAll(item => ((IWeakEventLifetime)item).UnregisterIfNecessary());

            Events.Add(weh);

            return weh?.Handler;
        }
    }
}
