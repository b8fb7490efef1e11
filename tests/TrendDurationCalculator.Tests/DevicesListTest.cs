/*
 * Checks that the Loaded command, run by WindowTest, hands the first device to the capacity and
 * parameters sections, and that each index change hands over the newly chosen device.
 */
using System.Linq;
using Xunit;

namespace TrendDurationCalculator.Tests
{
    public class DevicesListTest : WindowTest
    {
        [Fact]
        public void LoadedSendsTheFirstDeviceAndEachIndexChangeTheChosenOne()
        {
            Assert.Equal(new[] { "Recorder A", "Recorder B", "Recorder C" }, Devices.DevicesList.Select(d => d.Name));
            Assert.Same(Devices.DevicesList[0], Capacity.Device);
            // The parameters view model has computed the first device's duration.
            Assert.NotEqual(0, Devices.DevicesList[0].RecordingTimeSpan.Ticks);

            Devices.SelectedDeviceIndex = 2;

            Assert.Same(Devices.DevicesList[2], Capacity.Device);
            Assert.NotEqual(0, Devices.DevicesList[2].RecordingTimeSpan.Ticks);
            // Recorder B was never selected, so its duration is still zero.
            Assert.Equal(0, Devices.DevicesList[1].RecordingTimeSpan.Ticks);
        }
    }
}
