/*
 * One Messenger subscription; a null Type makes Send deliver every message type to Action.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;

    internal class MessageRegistration
    {
        public object Receiver;

        public Type Type;

        public object Action;
    }
}
