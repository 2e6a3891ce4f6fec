using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure
{
    /// <summary>
    /// Base of the view models: the dispatcher of the thread that created the view model, and
    /// helpers that run a task with a token and await it. Callers handle their own errors.
    /// </summary>
    public class BaseViewModel : ObservableObject
    {
        public Dispatcher UiThreadDispatcher { get; } = Dispatcher.CurrentDispatcher;

        protected async Task RunTaskAsync(Func<Task> task)
        {
            await task().ConfigureAwait(true);
        }

        protected async Task RunTaskAsync(Func<CancellationToken, Task> task)
        {
            await task(CancellationToken.None).ConfigureAwait(true);
        }

        protected async Task<T> RunTaskAsync<T>(Func<CancellationToken, Task<T>> task)
        {
            return await task(CancellationToken.None).ConfigureAwait(true);
        }
    }
}
