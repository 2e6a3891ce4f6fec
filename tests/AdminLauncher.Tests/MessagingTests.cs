/*
 * Tests two things: that the messenger delivers a message by its type and removes receivers by
 * owner, and that a callback message can complete only once and carries the value passed to it.
 */
using System;
using System.Collections.Generic;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages;
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
using Xunit;

namespace AdminLauncher.Tests
{
    public class MessagingTests
    {
        [Fact]
        public void SendReachesTheExactTypeAndDeregisterRemovesOnlyThatReceiver()
        {
            var messenger = new Messenger();
            var received = new List<string>();
            var window = new object();
            // This receiver is registered under another message type, and the expected list shows
            // that sending a CloseWindowMessage never calls it.
            messenger.Register<CallbackMessage<bool>>(m => received.Add("base type"));
            // Registered with window as owner, so Deregister(window) removes only this one. The
            // first send reaches "window" and then "other"; the second send reaches only "other".
            messenger.Register<CloseWindowMessage>(window, m => received.Add("window"));
            messenger.Register<CloseWindowMessage>(m => received.Add("other"));

            messenger.Send(new CloseWindowMessage());
            messenger.Deregister(window);
            messenger.Send(new CloseWindowMessage());

            Assert.Equal(new List<string> { "window", "other", "other" }, received);
        }

        [Fact]
        public void ACallbackMessageCompletesOnceWithItsAnswer()
        {
            var success = new CloseWindowMessage();
            bool? calledBack = null;
            success.SuccessCallback = value => calledBack = value;

            success.CallSuccessCallback(true);

            Assert.True(calledBack);
            Assert.True(success.Task.Result.Success);
            Assert.True(success.Task.Result.Result);
            // Once the success path has completed the message, the fail path throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => success.CallFailCallback(false));

            var fail = new CloseWindowMessage();
            // On the fail path Success is false, but Result still holds the value passed in.
            fail.CallFailCallback(true);
            Assert.False(fail.Task.Result.Success);
            Assert.True(fail.Task.Result.Result);
        }
    }
}
