/*
 * Callback message that carries a ServerInfoViewModel and completes with a ServerInfoViewModel
 * result. The parameterless constructor leaves ServerInfoModel null.
 */
using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages
{
    public class AddEditServerInfoMessage : CallbackMessage<ServerInfoViewModel>
    {
        public ServerInfoViewModel ServerInfoModel { get; private set; }

        public AddEditServerInfoMessage()
        {

        }

        public AddEditServerInfoMessage(ServerInfoViewModel serverInfoModel) : this()
        {
            ServerInfoModel = serverInfoModel;
        }
    }
}
