/*
 * Builds the main window, initializes DispatcherHelper after the XAML components load, and calls
 * ViewModelLocator.Cleanup when the window starts closing.
 */
using System.Timers;
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using TrendDurationCalculator.ViewModels;

namespace TrendDurationCalculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Closing += (s, e) => ViewModelLocator.Cleanup();
            DispatcherHelper.Initialize();
        }
    }
}
