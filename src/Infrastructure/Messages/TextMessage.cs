namespace Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages
{
    using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
    using System.Windows;

    /// <summary>
    /// TextMessage to display text in a messagebox
    /// </summary>
    public class TextMessage : CallbackMessage<MessageResult>
    {
        /// <summary>
        /// Create a text message
        /// </summary>
        public TextMessage(string text)
            : this(text, string.Empty, MessageButton.Ok, MessageBoxImage.None)
        {
        }

        /// <summary>
        /// Create a text message with title
        /// </summary>
        public TextMessage(string text, string title)
            : this(text, title, MessageButton.Ok, MessageBoxImage.None)
        {
        }

        /// <summary>
        /// Create a text message with title, buttons and icons
        /// </summary>
        public TextMessage(string text, string title, MessageButton button, MessageBoxImage icon = MessageBoxImage.None)
        {
            // The shorter constructors pass an empty title, MessageButton.Ok and no icon.
            Text = text;
            Title = title;
            Button = button;
            Icon = icon;
        }

        public string Title { get; private set; }

        public string Text { get; private set; }

        /// <summary>
        /// With Ok, only a success callback can follow. OkCancel, YesNo and YesNoCancel also allow
        /// a fail callback.
        /// </summary>
        public MessageButton Button { get; private set; }

        /// <summary>
        /// Get the icon
        /// </summary>
        public MessageBoxImage Icon { get; private set; }
    }
}
