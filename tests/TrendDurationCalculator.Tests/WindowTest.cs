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
        protected readonly ViewModelLocator Locator;
        protected readonly HeaderViewModel Header;
        protected readonly DevicesListViewModel Devices;
        protected readonly ParametersListViewModel Parameters;
        protected readonly CapacityViewModel Capacity;

        protected WindowTest()
        {
            // SimpleIoc.Default keeps its view models from one test to the next; a fresh one
            // gives each test the view models of a new window.
            SimpleIoc.Default.Reset();
            Locator = new ViewModelLocator();
            Header = Locator.HeaderViewModel;
            Header.LanguageEnSelected = true;
            Devices = Locator.DeviceListViewModel;
            Parameters = Locator.ParameterViewModel;
            Capacity = Locator.CapacityViewModel;
            Devices.UserControlLoaded.Execute(null);
        }

        public void Dispose()
        {
            ViewModelLocator.Cleanup();
        }
    }
}
