/*
 * Supplies the standard handler for TextMessage. It shows a modal MessageBox built from the
 * message's text, title, button set and icon. It then completes the message according to the
 * button the user pressed. OK and Yes count as success, Cancel and No count as failure, and the
 * MessageResult passed along tells which button it was.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging
{
    using System;
    using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages;
    using System.Windows;

    public static class DefaultActions
    {
        public static Action<TextMessage> GetTextMessageAction()
        {
            return message =>
            {
                // Starts as OK, so a Button value outside the four handled cases shows no box and
                // is completed as success with MessageResult.Ok.
                var result = MessageBoxResult.OK;

                // Show correct message box
                switch (message.Button)
                {
                    case MessageButton.Ok:
                        result = MessageBox.Show(
                            message.Text,
                            message.Title,
                            MessageBoxButton.OK,
                            message.Icon);

                        break;

                    case MessageButton.OkCancel:
                        result = MessageBox.Show(
                            message.Text,
                            message.Title,
                            MessageBoxButton.OKCancel,
                            message.Icon);

                        break;

                    case MessageButton.YesNo:
                        result = MessageBox.Show(
                            message.Text,
                            message.Title,
                            MessageBoxButton.YesNo,
                            message.Icon);

                        break;

                    case MessageButton.YesNoCancel:
                        result = MessageBox.Show(
                            message.Text,
                            message.Title,
                            MessageBoxButton.YesNoCancel,
                            message.Icon);

                        break;
                }

                // Callback to speciefied actions based on messagebox result
                switch (result)
                {
                    // Each handled result completes the message once. A result outside these four
                    // matches no case, so no callback runs and the message's Task stays
                    // incomplete.
                    case MessageBoxResult.OK:
                        message.CallSuccessCallback(MessageResult.Ok);
                        break;

                    // Cancel comes from the OkCancel and YesNoCancel boxes and is reported through
                    // the fail path.
                    case MessageBoxResult.Cancel:
                        message.CallFailCallback(MessageResult.Cancel);
                        break;

                    case MessageBoxResult.Yes:
                        message.CallSuccessCallback(MessageResult.Yes);
                        break;

                    case MessageBoxResult.No:
                        message.CallFailCallback(MessageResult.No);
                        break;
                }
            };
        }
    }
}
