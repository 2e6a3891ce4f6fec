/*
 * Signal message with a bool result; AddEditServerWindow closes when it receives one.
 */
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages
{
    public class CloseWindowMessage : CallbackMessage<bool>
    {
    }
}
