using System;
using GalaSoft.MvvmLight.Ioc;
using TrendDurationCalculator.Models;
using TrendDurationCalculator.ViewModels;
using Xunit;

namespace TrendDurationCalculator.Tests
{
    /// <summary>
    /// Parameters.xml: 0 Voltage 4, 1 Current 4, 2 Frequency 2, 3 Power 4, and the harmonics
    /// 4 Voltage harmonics and 5 Current harmonics, 2 each, orders 1 to 50.
    /// </summary>
    public class ParametersListTest : WindowTest
    {
        private Parameter Current
        {
            get { return Parameters.ParametersList[1]; }
        }

        private Harmonic VoltageHarmonics
        {
            get { return (Harmonic)Parameters.ParametersList[4]; }
        }

        private Harmonic CurrentHarmonics
        {
            get { return (Harmonic)Parameters.ParametersList[5]; }
        }

        [Fact]
        public void ADeviceAppliesItsOverridesAndLocksAndTheNextOneDropsThem()
        {
            // Recorder A always records Voltage.
            Assert.True(Parameters.ParametersList[0].IsChecked);
            Assert.False(Parameters.ParametersList[0].IsEnabled);
            Current.IsChecked = false;

            // Recorder B names Current "Current (RMS)", size 6, always records it and cannot
            // record Current harmonics.
            Devices.SelectedDeviceIndex = 1;
            Assert.Equal("Current (RMS)", Current.Title);
            Assert.Equal(6, Current.MemorySize);
            Assert.True(Current.IsChecked);
            Assert.False(Current.IsEnabled);
            Assert.False(CurrentHarmonics.IsChecked);
            Assert.False(CurrentHarmonics.IsEnabled);
            Assert.True(Parameters.ParametersList[0].IsChecked);
            Assert.True(Parameters.ParametersList[0].IsEnabled);

            // Recorder C gives Frequency size 4 and cannot record Power; Current is free again,
            // with the user's choice from before Recorder B locked it.
            Devices.SelectedDeviceIndex = 2;
            Assert.Equal("Current", Current.Title);
            Assert.Equal(4, Current.MemorySize);
            Assert.False(Current.IsChecked);
            Assert.True(Current.IsEnabled);
            Assert.Equal(4, Parameters.ParametersList[2].MemorySize);
            Assert.False(Parameters.ParametersList[3].IsChecked);
            Assert.False(Parameters.ParametersList[3].IsEnabled);
            Assert.True(CurrentHarmonics.IsChecked);
            Assert.True(CurrentHarmonics.IsEnabled);
        }

        [Fact]
        public void SelectAllAndUnselectAllChangeOnlyTheFreeParameters()
        {
            Devices.SelectedDeviceIndex = 1;

            Parameters.UnselectAllCommand.Execute(null);
            Assert.True(Current.IsChecked);
            foreach (var p in Parameters.ParametersList)
                Assert.Equal(p == Current, p.IsChecked);

            VoltageHarmonics.OddOnly = true;
            VoltageHarmonics.HarmonicStart = 5;
            VoltageHarmonics.HarmonicStop = 9;
            CurrentHarmonics.HarmonicStart = 5;
            Parameters.SelectAllCommand.Execute(null);
            foreach (var p in Parameters.ParametersList)
                Assert.Equal(p != CurrentHarmonics, p.IsChecked);
            Assert.False(VoltageHarmonics.OddOnly);
            Assert.Equal(1, VoltageHarmonics.HarmonicStart);
            Assert.Equal(50, VoltageHarmonics.HarmonicStop);
            // Recorder B cannot record Current harmonics: they are left as they were.
            Assert.Equal(5, CurrentHarmonics.HarmonicStart);
        }

        [Fact]
        public void TheDurationFollowsTheParametersTheHarmonicsAndThePeriod()
        {
            // Recorder A: record header 100, sample header 8, 1000 pages of 32767.
            var device = Devices.DevicesList[0];
            // All checked: 4 + 4 + 2 + 4 + 50 * 2 + 50 * 2 + 8 = 222; 32667 / 222 = 147 on the
            // first page, 32767 / 222 = 147 on the others; at 1 s.
            Assert.Equal(TimeSpan.FromSeconds(147 + 999 * 147), device.RecordingTimeSpan);

            // 222 - 4 = 218: 32667 / 218 = 149, 32767 / 218 = 150.
            Parameters.ParametersList[3].IsChecked = false;
            Assert.Equal(TimeSpan.FromSeconds(149 + 999 * 150), device.RecordingTimeSpan);

            // Odd orders 1..50 are 25: 218 - 50 = 168; 32667 / 168 = 194, 32767 / 168 = 195.
            VoltageHarmonics.OddOnly = true;
            Assert.Equal(TimeSpan.FromSeconds(194 + 999 * 195), device.RecordingTimeSpan);

            // Odd orders 3..49 are 24: 168 - 2 = 166; 32667 / 166 = 196, 32767 / 166 = 197.
            VoltageHarmonics.HarmonicStart = 3;
            VoltageHarmonics.HarmonicStop = 49;
            Assert.Equal(TimeSpan.FromSeconds(196 + 999 * 197), device.RecordingTimeSpan);

            Parameters.ParameterAcquiringPeriod.Value = 2;
            Assert.Equal(TimeSpan.FromSeconds((196 + 999 * 197) * 2), device.RecordingTimeSpan);
            Parameters.ParameterAcquiringPeriod.Unit = AcquisitionPeriodUnit.Minutes;
            Assert.Equal(TimeSpan.FromSeconds((196 + 999 * 197) * 120), device.RecordingTimeSpan);
        }

        [Fact]
        public void ThePeriodTheButtonsAndTheLanguageWaitForTheFirstDevice()
        {
            // A new window whose device list has not loaded yet.
            ViewModelLocator.Cleanup();
            SimpleIoc.Default.Reset();
            var locator = new ViewModelLocator();
            var header = locator.HeaderViewModel;
            var parameters = locator.ParameterViewModel;
            var capacity = locator.CapacityViewModel;

            parameters.ParameterAcquiringPeriod.Value = 2;
            parameters.SelectAllCommand.Execute(null);
            parameters.UnselectAllCommand.Execute(null);
            header.LanguageFrSelected = true;
            header.LanguageEnSelected = true;

            // The duration of Recorder A with every parameter (see above), at 2 s.
            locator.DeviceListViewModel.UserControlLoaded.Execute(null);
            Assert.Equal(TimeSpan.FromSeconds((147 + 999 * 147) * 2), locator.DeviceListViewModel.DevicesList[0].RecordingTimeSpan);
            Assert.Equal("3 days, 9 hours, 40 minutes", capacity.RecordingDurationDateTime);
        }
    }
}
