namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Base message for messages that support asynchronous callbacks
    /// </summary>
    public abstract class CallbackMessage
    {
        /// <summary>
        /// Completes once, when either callback method runs. Awaiting Task waits for that answer:
        /// true for success, false for failure.
        /// </summary>
        private readonly TaskCompletionSource<bool> _taskSource = new TaskCompletionSource<bool>();

        public Task Task
        {
            get { return _taskSource.Task; }
        }

        /// <summary>
        /// Action that triggers if a message returns a successful result
        /// </summary>
        public Action SuccessCallback { get; set; }

        /// <summary>
        /// Action that triggers if a message returns an unsuccessful result
        /// </summary>
        public Action FailCallback { get; set; }

        /// <summary>
        /// The callback runs before the task completes. Calling either method a second time, or
        /// both, throws InvalidOperationException from SetResult.
        /// </summary>
        public void CallSuccessCallback()
        {
            // Trigger the actions if assigned
            SuccessCallback?.Invoke();
            _taskSource.SetResult(true);
        }

        public void CallFailCallback()
        {
            // Trigger the actions if assigned
            FailCallback?.Invoke();
            _taskSource.SetResult(false);
        }
    }
}
