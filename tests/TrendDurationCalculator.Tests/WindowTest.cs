using System;
using GalaSoft.MvvmLight.Ioc;
using TrendDurationCalculator.ViewModels;
using Xunit;

// The view models share SimpleIoc.Default, Messenger.Default and LocalizeDictionary.Instance.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrendDurationCalculator.Tests
{
    /// <summary>
    /// Joins the view models as App.xaml and MainWindow.xaml do: one locator, the header first,
    /// then the device list, parameters and capacity sections, then the device list's Loaded
    /// command. The window is closed, through ViewModelLocator.Cleanup, after each test.
    /// </summary>
    public abstract class WindowTest : IDisposable
    {
        protected readonly HeaderViewModel Header;
        protected readonly DevicesListViewModel Devices;
        protected readonly ParametersListViewModel Parameters;
        protected readonly CapacityViewModel Capacity;

        protected WindowTest()
        {
            // SimpleIoc.Default keeps its view models from one test to the next; a fresh one
            // gives each test the view models of a new window.
            SimpleIoc.Default.Reset();
            var locator = new ViewModelLocator();
            Header = locator.HeaderViewModel;
            Header.LanguageEnSelected = true;
            Devices = locator.DeviceListViewModel;
            Parameters = locator.ParameterViewModel;
            Capacity = locator.CapacityViewModel;
            Devices.UserControlLoaded.Execute(null);
        }

        public void Dispose()
        {
            ViewModelLocator.Cleanup();
        }
    }
}
