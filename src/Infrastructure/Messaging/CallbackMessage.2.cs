namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Base message for messages that support asynchronous callbacks
    /// </summary>
    public abstract class CallbackMessage<TFirst, TSecond>
    {
        /// <summary>
        /// The task result carries the success flag plus both values passed to the callback method.
        /// </summary>
        private readonly TaskCompletionSource<CallbackMessageResult<TFirst, TSecond>> _taskSource = new TaskCompletionSource<CallbackMessageResult<TFirst, TSecond>>();

        public Task<CallbackMessageResult<TFirst, TSecond>> Task
        {
            get { return _taskSource.Task; }
        }

        /// <summary>
        /// Action that triggers if a message returns a successful result
        /// </summary>
        public Action<TFirst, TSecond> SuccessCallback { get; set; }

        /// <summary>
        /// Action that triggers if a message returns an unsuccessful result
        /// </summary>
        public Action<TFirst, TSecond> FailCallback { get; set; }

        /// <summary>
        /// If the callback throws, SetResult is never reached and awaiting Task never finishes.
        /// </summary>
        public void CallSuccessCallback(TFirst first, TSecond second)
        {
            SuccessCallback?.Invoke(first, second);
            _taskSource.SetResult(new CallbackMessageResult<TFirst, TSecond>(success: true, result1: first, result2: second));
        }

        /// <summary>
        /// Only one of CallSuccessCallback and CallFailCallback may run per message, because the
        /// second SetResult throws InvalidOperationException.
        /// </summary>
        public void CallFailCallback(TFirst first, TSecond second)
        {
            // Trigger the actions if assigned
            FailCallback?.Invoke(first, second);
            _taskSource.SetResult(new CallbackMessageResult<TFirst, TSecond>(success: false, result1: first, result2: second));
        }
    }
}
