namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Registrations are kept in a plain list in registration order, and handlers run synchronously
    /// on the sending thread. The list is not locked, so register, deregister and send belong on
    /// one thread.
    /// </summary>
    public class Messenger : IMessenger
    {
        private static readonly object MessengerLock = new object();
        private static IMessenger _defaultMessenger;
        private readonly List<MessageRegistration> _actions = new List<MessageRegistration>();

        /// <summary>
        /// Created on first read, using double-checked locking. The setter replaces the shared
        /// instance for all later readers, and setting null makes the next read create a new one.
        /// </summary>
        public static IMessenger Default
        {
            get
            {
                if (_defaultMessenger != null)
                {
                    return _defaultMessenger;
                }

                lock (MessengerLock)
                {
                    if (_defaultMessenger == null)
                    {
                        _defaultMessenger = new Messenger();
                    }
                }

                return _defaultMessenger;
            }

            set
            {
                _defaultMessenger = value;
            }
        }

        /// <summary>
        /// Register a method as an action for a specific message type
        /// </summary>
        /// <param name="receiver">Object instance that contains the method</param>
        /// <param name="action">Method call when sending a message</param>
        public void Register<T>(object receiver, Action<T> action)
        {
            // Duplicates are kept: registering the same action twice makes it run twice per send.
            _actions.Add(new MessageRegistration
            {
                Receiver = receiver,
                Type = typeof(T),
                Action = action,
            });
        }

        /// <summary>
        /// Register a method as an action for a specific message type
        /// </summary>
        /// <param name="action">Method call when sending a message</param>
        public void Register<T>(Action<T> action)
        {
            // A null receiver groups this entry with the other receiver-less ones, and
            // Deregister() removes all of those at once.
            Register(null, action);
        }

        /// <summary>
        /// Register a method as a action for all message types
        /// </summary>
        /// <param name="receiver">Object instance that contains the method</param>
        /// <param name="action">Method call when sending a message</param>
        public void RegisterAll(object receiver, Action<object> action)
        {
            // A null Type marks a catch-all entry that Send invokes for every message.
            _actions.Add(new MessageRegistration
            {
                Receiver = receiver,
                Type = null,
                Action = action,
            });
        }

        /// <summary>
        /// Register a method as a action for all message types
        /// </summary>
        /// <param name="action">Method call when sending a message</param>
        public void RegisterAll(Action<object> action)
        {
            RegisterAll(null, action);
        }

        /// <summary>
        /// Deregister all actions from the object
        /// </summary>
        public void Deregister()
        {
            // Removes only the registrations made without a receiver, not all registrations.
            Deregister(null);
        }

        /// <summary>
        /// Deregister all actions from the object
        /// </summary>
        /// <param name="receiver">The object instance</param>
        public void Deregister(object receiver)
        {
            // ToArray snapshots the matches so removing from the list does not break the
            // enumeration. Receivers are compared by reference.
            foreach (var registration in _actions.Where(a => a.Receiver == receiver).ToArray())
            {
                _actions.Remove(registration);
            }
        }

        /// <summary>
        /// Deregister all actions with the specefic method from the object
        /// </summary>
        /// <param name="action">The method</param>
        public void Deregister<T>(Action<T> action)
        {
            // Matches by delegate equality, meaning the same target and method, for any receiver.
            // A new lambda with the same body does not match.
            foreach (var registration in _actions.Where(a => (a.Action as Action<T>) == action).ToArray())
            {
                _actions.Remove(registration);
            }
        }

        /// <summary>
        /// Deregister all actions with specified message type
        /// </summary>
        public void Deregister<T>()
        {
            // Catch-all entries have a null Type and are not removed here.
            foreach (var registration in _actions.Where(a => a.Type == typeof(T)).ToArray())
            {
                _actions.Remove(registration);
            }
        }

        /// <summary>
        /// Deregister all actions with specified message and message type
        /// </summary>
        /// <param name="receiver">The instance object that contains the action method</param>
        public void Deregister<T>(object receiver)
        {
            foreach (var registration in _actions.Where(a => a.Receiver == receiver && a.Type == typeof(T)).ToArray())
            {
                _actions.Remove(registration);
            }
        }

        /// <summary>
        /// Deregister all actions with specified message, message type, and method
        /// </summary>
        /// <param name="receiver">The instance object that contains the action method</param>
        /// <param name="action">The action method</param>
        public void Deregister<T>(object receiver, Action<T> action)
        {
            foreach (var registration in _actions.Where(a => a.Receiver == receiver && (a.Action as Action<T>) == action).ToArray())
            {
                _actions.Remove(registration);
            }
        }

        /// <summary>
        /// Send a message
        /// </summary>
        /// <typeparam name="T">Message type</typeparam>
        /// <param name="message">Message instance</param>
        /// <returns>The same instane of the message</returns>
        public virtual T Send<T>(T message)
        {
            // Dispatch uses the exact runtime type of the message. Handlers registered for a base
            // type are skipped, e.g. Register<CallbackMessage<bool>> misses CloseWindowMessage. A
            // null message throws here.
            var type = message.GetType();
            // The snapshot lets a handler register or deregister during the send. Entries added
            // meanwhile wait for the next send, and handler exceptions arrive wrapped in
            // TargetInvocationException.
            foreach (var registration in _actions.Where(a => a.Type == type || a.Type == null).ToArray())
            {
                ((Delegate)registration.Action).DynamicInvoke(message);
            }

            return message;
        }

        /// <summary>
        /// Send a message with callback
        /// </summary>
        /// <param name="message">Message instance</param>
        /// <returns>Task that completes when a result has been returned</returns>
        public Task SendAsync(CallbackMessage message)
        {
            // Every handler runs before this returns. The task finishes only when a handler calls
            // a callback method, and never if none does.
            Send(message);
            return message == null ? Task.CompletedTask : message.Task;
        }

        /// <summary>
        /// Send a message with callback
        /// </summary>
        /// <param name="message">Message instance</param>
        /// <returns>Task that completes when a result has been returned</returns>
        public Task<CallbackMessageResult<T>> SendAsync<T>(CallbackMessage<T> message)
        {
            // Same as above: the task completes only when some handler calls CallSuccessCallback
            // or CallFailCallback.
            Send(message);
            return message == null ? Task.FromResult<CallbackMessageResult<T>>(null) : message.Task;
        }

        /// <summary>
        /// Send a message with callback
        /// </summary>
        /// <param name="message">Message instance</param>
        /// <returns>Task that completes when a result has been returned</returns>
        public Task<CallbackMessageResult<TFirst, TSecond>> SendAsync<TFirst, TSecond>(CallbackMessage<TFirst, TSecond> message)
        {
            Send(message);
            return message == null ? Task.FromResult<CallbackMessageResult<TFirst, TSecond>>(null) : message.Task;
        }

        /// <summary>
        /// Send a message with callback
        /// </summary>
        /// <param name="message">Message instance</param>
        /// <returns>Task that completes when a result has been returned</returns>
        public Task<CallbackMessageResult<TFirst, TSecond, TThird>> SendAsync<TFirst, TSecond, TThird>(CallbackMessage<TFirst, TSecond, TThird> message)
        {
            Send(message);
            return message == null ? Task.FromResult<CallbackMessageResult<TFirst, TSecond, TThird>>(null) : message.Task;
        }
    }
}
