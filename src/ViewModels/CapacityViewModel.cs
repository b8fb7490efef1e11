/*
 * Turns a selected device's recording duration into a localized end date and a readable duration
 * text. SetDevice receives devices through the messenger, moves the PropertyChanged subscription
 * onto the new device and recomputes. One shared handler is hooked to both this view model and the
 * current device, and it reruns UpdateCapacityView when the start time, the device or its
 * RecordingTimeSpan changes. A 100 ms timer keeps StartDateTime on the current time while
 * DateTimeNowChecked is set, and a LocalizeDictionary change reformats the output. Cleanup stops
 * the timer and drops the culture hook.
 */
using System.ComponentModel;
using System.Timers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using WPFLocalizeExtension.Engine;
using TrendDurationCalculator.Message;
using TrendDurationCalculator.Models;
using TrendDurationCalculator.Tools;

namespace TrendDurationCalculator.ViewModels
{
    public class CapacityViewModel : ViewModelBase, INotifyPropertyChanged
    {
        #region private and properties

        /// <summary>
        /// Ticks every 100 ms once started, but it only runs while DateTimeNowChecked is true, and
        /// each tick copies the current time into StartDateTime.
        /// </summary>
        private Timer timer;

        private System.DateTime startDateTime;

        public System.DateTime StartDateTime
        {
            get { return startDateTime; }
            set
            {
                if (startDateTime == value)
                    return;
                startDateTime = value;
                RaisePropertyChanged("StartDateTime");
            }
        }

        private bool dateTimeNowChecked;

        public bool DateTimeNowChecked
        {
            get { return dateTimeNowChecked; }
            set
            {
                if (dateTimeNowChecked == value)
                    return;
                dateTimeNowChecked = value;
                RaisePropertyChanged("DateTimeNowChecked");
                // Toggling this flag is what starts or stops the live clock, so StartDateTime
                // stops following the current time as soon as the flag is cleared.
                if (DateTimeNowChecked)
                    timer.Start();
                else
                    timer.Stop();
            }
        }

        private Device device;

        public Device Device
        {
            get { return device; }
            set
            {
                if (device == value)
                    return;
                device = value;
                RaisePropertyChanged("Device");
            }
        }

        private Device selectedDevice;

        public Device SelectedDevice
        {
            get { return selectedDevice; }
            set
            {
                if (selectedDevice == value)
                    return;
                selectedDevice = value;
                RaisePropertyChanged("SelectedDevice");
            }
        }

        private string endDateTime;

        public string EndDateTime
        {
            get { return endDateTime; }
            set
            {
                if (endDateTime == value)
                    return;
                endDateTime = value;
                RaisePropertyChanged("EndDateTime");
            }
        }

        private string recordingDurationDateTime;

        public string RecordingDurationDateTime
        {
            get { return recordingDurationDateTime; }
            set
            {
                if (recordingDurationDateTime == value)
                    return;
                recordingDurationDateTime = value;
                RaisePropertyChanged("RecordingDurationDateTime");
            }
        }

        /// <summary>
        /// Read live from the current localization culture; the empty private setter stores
        /// nothing, so bindings only see a new name when Localization_PropertyChanged raises this
        /// property's change.
        /// </summary>
        public string CultureInfoName
        {
            get { return LocalizeDictionary.CurrentCulture.Name; }
            private set { }
        }

        private string trendRecordingDuration;

        public string TrendRecordingDuration
        {
            get { return trendRecordingDuration; }
            set
            {
                if (trendRecordingDuration == value)
                    return;
                trendRecordingDuration = value;
                RaisePropertyChanged("TrendRecordingDuration");
            }
        }

        private bool trendRecordingDurationAvert;

        public bool TrendRecordingDurationAvert
        {
            get { return trendRecordingDurationAvert; }
            set
            {
                if (trendRecordingDurationAvert == value)
                    return;
                trendRecordingDurationAvert = value;
                RaisePropertyChanged("TrendRecordingDurationAvert");
            }
        } 
        #endregion

        public CapacityViewModel()
            :base()
        {
            // Devices arrive only through SelectedDeviceMessage, which the device list sends, and
            // go straight to SetDevice.
            Messenger.Default.Register<SelectedDeviceMessage>(this, e => SetDevice(e.device));
            // Listening to its own notifications lets a StartDateTime or Device change reach
            // UpdateCapacityView through the same handler the device uses.
            PropertyChanged += CapacityView_PropertyChanged;
            LocalizeDictionary.Instance.PropertyChanged += Localization_PropertyChanged;
            timer = new Timer();
            // The interval is in milliseconds; the timer is created stopped, so nothing ticks
            // until DateTimeNowChecked becomes true.
            timer.Interval = 100;
            timer.Elapsed += CapacityView_TimerTick;
        }

        /// <summary>
        /// Besides the messenger registration that the base class drops, stops the clock and
        /// the language hook.
        /// </summary>
        public override void Cleanup()
        {
            timer.Stop();
            LocalizeDictionary.Instance.PropertyChanged -= Localization_PropertyChanged;
            base.Cleanup();
        }

        private void SetDevice(Device d)
        {
            // The first device ever set also switches on the live clock; on later calls the old
            // device is unhooked before it is replaced.
            if (Device == null)
                DateTimeNowChecked = true;
            else
                Device.PropertyChanged -= CapacityView_PropertyChanged;
            Device = d;
            // Subscribes to the new device so RecordingTimeSpan changes recompute the view; the
            // previous device was unsubscribed above, so a device selected again is not doubled.
            Device.PropertyChanged += CapacityView_PropertyChanged;
            UpdateCapacityView();
            TrendRecordingDurationAvert = Device.DisplayTrendAvert;
        }


        private void Localization_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs on any LocalizeDictionary property change, such as the culture set by the
            // header's language flags, so the culture name and the formatted texts are refreshed
            // together.
            RaisePropertyChanged("CultureInfoName");
            UpdateCapacityView();
        }

        private void CapacityView_TimerTick(object sender, ElapsedEventArgs e)
        {
            // Each tick writes a new time, which passes the setter's equality check and so
            // triggers a recompute through the property-changed handler.
            StartDateTime = System.DateTime.Now;
        }

        private void CapacityView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Shared by this view model and the current device: names from either source are
            // matched here, and every other property is ignored.
            if (e.PropertyName == "StartDateTime" || e.PropertyName == "RecordingTimeSpan" || e.PropertyName == "Device")
                UpdateCapacityView();
        }

        private void UpdateCapacityView()
        {
            // A language or start change before the first device has nothing to show yet.
            if (Device == null) return;

            System.DateTime endDateTime;

            try
            {
                // Adding a long RecordingTimeSpan can pass DateTime.MaxValue, and then the
                // addition throws ArgumentOutOfRangeException.
                endDateTime = StartDateTime + Device.RecordingTimeSpan;
                // The "f" format gives the full date with a short time, written in the
                // localization culture rather than the thread culture.
                this.EndDateTime = endDateTime.ToString("f", LocalizeDictionary.CurrentCulture);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // An end date that is out of range is shown as DateTime.MaxValue instead of
                // failing.
                endDateTime = System.DateTime.MaxValue;
                // Formatted in the chosen display culture, like the line above.
                this.EndDateTime = endDateTime.ToString("f", LocalizeDictionary.CurrentCulture);
            }
            string text;
            // Spans under 365 days show days, hours and minutes; longer spans switch to years,
            // days and hours and leave the minutes out.
            if (Device.RecordingTimeSpan.TotalDays < 365)
            {
                // A span of exactly zero shows dashes in place of the numbers, each followed by
                // the unit string fetched through GetUIString.
                if (Device.RecordingTimeSpan.TotalSeconds == 0)
                {
                    text = "-- " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Days") + ", ";
                    text += "-- " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Hours") + ", ";
                    text += "-- " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Minutes");
                    this.RecordingDurationDateTime = text;
                }
                else
                {
                    // Example: a span of 2 days, 3 hours and 15 minutes gives "2 ", "3 " and "15 "
                    // followed by the day, hour and minute strings from GetUIString, joined with
                    // commas.
                    text = Device.RecordingTimeSpan.Days.ToString() + " " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Days") + ", " +
                        Device.RecordingTimeSpan.Hours.ToString() + " " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Hours") + ", " +
                        Device.RecordingTimeSpan.Minutes.ToString() + " " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Minutes");
                    this.RecordingDurationDateTime = text;
                }
            }
            else
            {
                // Years are counted as whole 365-day blocks with no leap days: 400 days and 5
                // hours gives 400 / 365 = 1 year, 400 % 365 = 35 days, and 5 hours.
                text =  ((Device.RecordingTimeSpan.Days / 365)).ToString() + " " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Years") + ", " +
                        ((Device.RecordingTimeSpan.Days % 365)).ToString() + " " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Days") + ", " +
                        Device.RecordingTimeSpan.Hours.ToString() + " " + Tools.Tools.GetUIString("TrendDurationCalculator:Strings:Hours");
                this.RecordingDurationDateTime = text;
            }
        }
    }
}
