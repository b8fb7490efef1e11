/*
 * Checks that ViewModelLocator.Cleanup stops the clock and the messages between the view models.
 */
using System.Threading;
using TrendDurationCalculator.ViewModels;
using Xunit;

namespace TrendDurationCalculator.Tests
{
    public class ClosingTest : WindowTest
    {
        [Fact]
        public void CleanupReleasesTheMessengerAndTheTimer()
        {
            ViewModelLocator.Cleanup();
            // Lets a tick already under way end.
            Thread.Sleep(200);
            var start = Capacity.StartDateTime;
            Thread.Sleep(300);
            Assert.Equal(start, Capacity.StartDateTime);

            // The new device reaches neither section: the capacity keeps device 0, Current keeps
            // the title Recorder B would replace, and Recorder B's duration stays zero.
            Devices.SelectedDeviceIndex = 1;
            Assert.Same(Devices.DevicesList[0], Capacity.Device);
            Assert.Equal("Current", Parameters.ParametersList[1].Title);
            Assert.Equal(0, Devices.DevicesList[1].RecordingTimeSpan.Ticks);
        }
    }
}
