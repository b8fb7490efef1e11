/*
 * Message sent through the MVVM Light messenger that carries the chosen Device.
 */
using TrendDurationCalculator.Models;
using GalaSoft.MvvmLight.Messaging;

namespace TrendDurationCalculator.Message
{
    class SelectedDeviceMessage : MessageBase
    {
        public Device device { get; set; }
    }
}
