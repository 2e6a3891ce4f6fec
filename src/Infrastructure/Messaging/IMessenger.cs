namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Sends messages to the actions registered for their type (see Messenger).
    /// </summary>
    public interface IMessenger
    {
        void Register<T>(object receiver, Action<T> action);

        void Register<T>(Action<T> action);

        void Deregister(object receiver);

        T Send<T>(T message);

        Task<CallbackMessageResult<T>> SendAsync<T>(CallbackMessage<T> message);
    }
}
