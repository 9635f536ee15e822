using System;
using System.Windows;

namespace MVVM.Example
{
    /// <summary>
    /// The example's one window, bound to a MainViewModel
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Builds the window and sets its view model
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            this.DataContext = new MainViewModel();
        }

        /// <summary>
        /// Starts the application with this window
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new Application().Run(new MainWindow());
        }
    }
}
