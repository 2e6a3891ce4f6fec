namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Base message for messages that support asynchronous callbacks
    /// </summary>
    public abstract class CallbackMessage<TFirst, TSecond, TThird>
    {
        /// <summary>
        /// Same contract as the two-value form, with a third value carried through to the result.
        /// </summary>
        private readonly TaskCompletionSource<CallbackMessageResult<TFirst, TSecond, TThird>> _taskSource = new TaskCompletionSource<CallbackMessageResult<TFirst, TSecond, TThird>>();

        public Task<CallbackMessageResult<TFirst, TSecond, TThird>> Task
        {
            get { return _taskSource.Task; }
        }

        /// <summary>
        /// Action that triggers if a message returns a successful result
        /// </summary>
        public Action<TFirst, TSecond, TThird> SuccessCallback { get; set; }

        /// <summary>
        /// Action that triggers if a message returns an unsuccessful result
        /// </summary>
        public Action<TFirst, TSecond, TThird> FailCallback { get; set; }

        /// <summary>
        /// The callback runs first. If it throws, SetResult is skipped and awaiting Task never
        /// finishes.
        /// </summary>
        public void CallSuccessCallback(TFirst first, TSecond second, TThird third)
        {
            SuccessCallback?.Invoke(first, second, third);
            _taskSource.SetResult(new CallbackMessageResult<TFirst, TSecond, TThird>(
                success: true,
                result1: first,
                result2: second,
                result3: third));
        }

        /// <summary>
        /// Calling this after CallSuccessCallback, or twice, throws InvalidOperationException
        /// because the task can complete only once.
        /// </summary>
        public void CallFailCallback(TFirst first, TSecond second, TThird third)
        {
            // Trigger the actions if assigned
            FailCallback?.Invoke(first, second, third);
            _taskSource.SetResult(new CallbackMessageResult<TFirst, TSecond, TThird>(
                success: false,
                result1: first,
                result2: second,
                result3: third));
        }
    }
}
