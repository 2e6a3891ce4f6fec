/*
 * Dialog for adding or editing a management server entry, with an AddEditServerWindowViewModel as
 * its DataContext. The title is picked from the view model's edit mode. Cancel sets DialogResult
 * to false, and any CloseWindowMessage sent through the shared Messenger sets it to true. Either
 * assignment closes the window when it was opened with ShowDialog. The registration made in the
 * constructor is removed in OnClosed.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Dialogs
{
    using System;
    using System.Windows;
    using Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Helper;
    using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messages;
    using Dalnolio.AntiVirus.Business.AdminLauncher.Infrastructure.Messaging;
    using Dalnolio.AntiVirus.Business.AdminLauncher.Resources;
    using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;

    /// <summary>
    /// Interaction logic for AddEditServerWindow.xaml
    /// </summary>
    public partial class AddEditServerWindow
    {
        public AddEditServerWindow()
        {
            InitializeComponent();

            // The registration is keyed by this window instance, so Deregister(this) in OnClosed
            // removes it. The handler ignores the message's contents, so any CloseWindowMessage
            // closes every window registered this way.
            Messenger.Default.Register<CloseWindowMessage>(this, CloseWindowByDialogResult);
        }

        public AddEditServerWindow(AddEditServerWindowViewModel addServerWindowViewModel) : this()
        {
            AddEditServerWindowViewModel = addServerWindowViewModel;
            Title = ResHelper<Res>.Get("LauncherView.AddManagementServerInfoTitle");

            // Edit mode replaces the add title set just above.
            if (AddEditServerWindowViewModel.IsInEditMode)
            {
                Title = ResHelper<Res>.Get("LauncherView.EditManagementServerInfoTitle");
            }
        }

        #region Properties

        public AddEditServerWindowViewModel AddEditServerWindowViewModel
        {
            get { return DataContext as AddEditServerWindowViewModel; }
            private set { DataContext = value; }
        }

        #endregion Properties

        #region Event methods

        private void OnClickCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        #endregion Event methods

        #region Private methods

        /// <summary>
        /// This message is triggered when WPF requests a dialog result.
        /// When we set a DialogResult in Xaml it would default to false always. This way we can control what it is.
        /// </summary>
        /// <param name="closeWindowMessage"></param>
        private void CloseWindowByDialogResult(CloseWindowMessage closeWindowMessage)
        {
            DialogResult = true;
        }

        #endregion Private methods

        protected override void OnClosed(EventArgs e)
        {
            Messenger.Default.Deregister(this);
            base.OnClosed(e);
        }
    }
}
