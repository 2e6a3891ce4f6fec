namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Base message for messages that support asynchronous callbacks
    /// </summary>
    public abstract class CallbackMessage<T>
    {
        /// <summary>
        /// The task result carries the success flag plus the value passed to the callback method.
        /// </summary>
        private readonly TaskCompletionSource<CallbackMessageResult<T>> _taskSource = new TaskCompletionSource<CallbackMessageResult<T>>();

        public Task<CallbackMessageResult<T>> Task
        {
            get { return _taskSource.Task; }
        }

        /// <summary>
        /// Action that triggers if a message returns a successful result
        /// </summary>
        public Action<T> SuccessCallback { get; set; }

        /// <summary>
        /// Action that triggers if a message returns an unsuccessful result
        /// </summary>
        public Action<T> FailCallback { get; set; }

        /// <summary>
        /// The callback runs first. Only one of the two call methods may run per message, because
        /// the second SetResult throws InvalidOperationException.
        /// </summary>
        public void CallSuccessCallback(T result)
        {
            SuccessCallback?.Invoke(result);
            _taskSource.SetResult(new CallbackMessageResult<T>(success: true, result: result));
        }

        public void CallFailCallback(T result)
        {
            FailCallback?.Invoke(result);
            _taskSource.SetResult(new CallbackMessageResult<T>(success: false, result: result));
        }
    }
}
