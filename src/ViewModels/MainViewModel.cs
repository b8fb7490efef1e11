using GalaSoft.MvvmLight;

namespace TrendDurationCalculator.ViewModels
{
    /// <summary>
    /// Holds no state; exists only so the view locator can provide a main view model.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the MainViewModel class.
        /// </summary>
        public MainViewModel()
        {
        }
    }
}
