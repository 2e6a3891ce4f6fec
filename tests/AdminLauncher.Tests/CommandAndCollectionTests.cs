/*
 * Tests that an async command whose task fails stays executable and surfaces the error, and that
 * the extended observable collection's range changes wait for the lock it shares with WPF. A
 * custom synchronization context catches the exception an async void method rethrows, and
 * reflection reaches the private lock.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure;
using Xunit;

namespace AdminLauncher.Tests
{
    public class CommandAndCollectionTests
    {
        /// <summary>
        /// Runs what an async void method posts, and keeps the exception it rethrows there.
        /// </summary>
        private sealed class CatchingContext : SynchronizationContext
        {
            public Exception Caught { get; private set; }

            /// <summary>
            /// Runs the callback inline, so an exception posted by an async void method is caught
            /// before TryExecute returns.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    d(state);
                }
                catch (Exception e)
                {
                    Caught = e;
                }
            }
        }

        [Fact]
        public void ACommandWhoseTaskFailsCanRunAgain()
        {
            // The task is already faulted, so the await inside the command continues at once and
            // rethrows on the context set below.
            var command = new AsyncRelayCommand(() => Task.FromException(new InvalidOperationException()));
            var withParameter = new AsyncRelayCommand<string>(p => Task.FromException(new InvalidOperationException()));
            var context = new CatchingContext();
            var previous = SynchronizationContext.Current;
            // Must be set before the commands run, since the async method captures the current
            // context; it is restored afterwards so that other code on this thread is unaffected.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                Assert.True(command.TryExecute());
                Assert.True(withParameter.TryExecute("srv1"));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.IsType<InvalidOperationException>(context.Caught);
            // After its task failed, the command can be executed again.
            Assert.True(((ICommand)command).CanExecute(null));
            Assert.True(withParameter.CanExecute("srv1"));
        }

        [Fact]
        public void AddingAndRemovingARangeWaitForTheCollectionLock()
        {
            var collection = new ObservableCollectionEx<int>();
            // The lock the collection hands to WPF's collection synchronization.
            var gate = typeof(ObservableCollectionEx<int>).GetField("_threadsafelock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(collection);
            Task adding, removing;
            lock (gate)
            {
                adding = Task.Run(() => collection.AddRange(new[] { 1, 2, 3 }));
                // While the test holds the lock, AddRange cannot finish: the 200 ms wait timing
                // out shows that it blocks instead of changing the collection without the lock.
                Assert.False(adding.Wait(200));
            }

            adding.Wait();
            lock (gate)
            {
                removing = Task.Run(() => collection.RemoveRange(new[] { 2 }));
                Assert.False(removing.Wait(200));
            }

            removing.Wait();
            // Removing 2 from 1, 2, 3 leaves 1 and 3 in their order.
            Assert.Equal(new[] { 1, 3 }, collection);
        }
    }
}
