/*
 * A window that registers itself with the application's saved window settings and keeps its
 * MainWindowViewModel in DataContext.
 */
using System.Windows;
using Dalnolio.AntiVirus.Business.AdminLauncher.ViewModels;

namespace Dalnolio.AntiVirus.Business.AdminLauncher
{
    /// <summary>
    ///     Interaktionslogik für "MainWindow.xaml"
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>Aktuelles ViewModel</summary>
        public MainWindowViewModel MainWindowViewModel
        {
            get => DataContext as MainWindowViewModel;
            private set => DataContext = value;
        }

        public MainWindow()
        {
            InitializeComponent();
            ((App)Application.Current).WindowSettings.Register(this);
        }

        /// <summary>
        /// Chaining to the parameterless constructor loads the XAML and registers the window before
        /// the view model is assigned.
        /// </summary>
        public MainWindow(MainWindowViewModel mainWindowViewModel)
            : this()
        {
            MainWindowViewModel = mainWindowViewModel;
        }
    }
}
