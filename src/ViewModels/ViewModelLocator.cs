using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace TrendDurationCalculator.ViewModels
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// Use the <strong>mvvmlocatorproperty</strong> snippet to add ViewModel properties to this locator.
    /// </para>
    /// <para>
    /// View models can also be instantiated through the standard view model
    /// locator (see http://www.galasoft.ch/mvvm/getstarted).
    /// </para>
    /// </summary>
    public class ViewModelLocator 
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // The provider must be set before any property below calls ServiceLocator.Current.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<DevicesListViewModel>();
            // SimpleIoc creates this on first request. Its Messenger registration only happens
            // then, so device messages sent earlier are not received.
            SimpleIoc.Default.Register<ParametersListViewModel>();
            SimpleIoc.Default.Register<CapacityViewModel>();
            SimpleIoc.Default.Register<HeaderViewModel>();
        }

        /// <summary>
        /// Gets the main view model.
        /// </summary>
        /// <value>
        /// The main view model.
        /// </value>
        public MainViewModel MainViewModel
        {
            get
            {
                // Without a key, SimpleIoc returns the same instance on every call, so all
                // bindings share one view model.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        /// <summary>
        /// Gets the device list view model.
        /// </summary>
        /// <value>
        /// The device list view model.
        /// </value>
        public DevicesListViewModel DeviceListViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<DevicesListViewModel>();
            }
        }

        /// <summary>
        /// Gets the parameter view model.
        /// </summary>
        /// <value>
        /// The parameter view model.
        /// </value>
        public ParametersListViewModel ParameterViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<ParametersListViewModel>();
            }
        }
        /// <summary>
        /// Gets the capacity view model.
        /// </summary>
        /// <value>
        /// The capacity view model.
        /// </value>
        public CapacityViewModel CapacityViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<CapacityViewModel>();
            }
        }
        /// <summary>
        /// Gets the header view model.
        /// </summary>
        /// <value>
        /// The header view model.
        /// </value>
        public HeaderViewModel HeaderViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<HeaderViewModel>();
            }
        }

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
            // Only the view models that registered with the messenger or run a timer need it, and
            // only those already created: asking for the others would create them.
            if (SimpleIoc.Default.ContainsCreated<ParametersListViewModel>())
                SimpleIoc.Default.GetInstance<ParametersListViewModel>().Cleanup();
            if (SimpleIoc.Default.ContainsCreated<CapacityViewModel>())
                SimpleIoc.Default.GetInstance<CapacityViewModel>().Cleanup();
        }
    }
}
