/*
 * Result that Messenger.SendAsync returns for a CallbackMessage<T>: a success flag and one value,
 * both fixed at construction.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    public class CallbackMessageResult<T>
    {
        public CallbackMessageResult(bool success, T result)
        {
            Success = success;
            Result = result;
        }

        public bool Success { get; private set; }

        public T Result { get; private set; }
    }
}
