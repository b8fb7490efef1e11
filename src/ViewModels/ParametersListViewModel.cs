/*
 * Keeps the checkable parameter list, loaded from the embedded Parameters.xml, in step with the
 * selected device, and turns the checked set into a recording duration. A SelectedDeviceMessage
 * drives SetDevice, which restores default titles and sizes, applies the device overrides, then
 * locks, disables or frees each parameter while saving and restoring the user's choice.
 * DurationCalcul adds up the memory size of one sample, fits samples into the device's memory
 * pages and writes the resulting TimeSpan to Device.RecordingTimeSpan.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using TrendDurationCalculator.Models;
using TrendDurationCalculator.Tools;
using TrendDurationCalculator.Message;

namespace TrendDurationCalculator.ViewModels
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm/getstarted
    /// </para>
    /// </summary>
    public class ParametersListViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until the first SelectedDeviceMessage arrives. Until then UnCheckAll has no locked
        /// parameter to keep and DurationCalcul has no device to compute for.
        /// </summary>
        private Device Device;
        /// <summary>
        /// The constructor subscribes to this object's PropertyChanged, so a change of period
        /// recomputes the duration even before any parameter handler is attached.
        /// </summary>
        public ParameterAcquisitionPeriod ParameterAcquiringPeriod { get; set; }
        public RelayCommand SelectAllCommand { get; private set; }
        public RelayCommand UnselectAllCommand { get; private set; }
        /// <summary>
        /// SetDevice indexes this list by Parameter.Id, so each Id must equal the parameter's
        /// position in it.
        /// </summary>
        public  ObservableCollection<Parameter> ParametersList { get; set; }
        /// <summary>
        /// Initializes a new instance of the ParametersListViewModel class.
        /// </summary>
        public ParametersListViewModel()
        {
            SelectAllCommand = new RelayCommand(() => CheckAll());
            UnselectAllCommand = new RelayCommand(() => UnCheckAll());

            Messenger.Default.Register<SelectedDeviceMessage>(this, (e) => SetDevice(e.device));

            ParametersList = new ObservableCollection<Parameter>(
                TrendDurationCalculator.Tools.Tools.GenericDeSerializeList<Parameter>("TrendDurationCalculator.Resources.Parameters.xml"));

            ParameterAcquiringPeriod = new ParameterAcquisitionPeriod();

            // Parameter handlers are attached later, on the first SetDevice, so that changes made
            // while loading do not recompute without a device.
            ParameterAcquiringPeriod.PropertyChanged += Parameter_PropertyChanged;
        }

        private void SetDevice(Device d)
        {
            var firstLaunch = false;
            // This is tested before Device is assigned, so it is true only for the first message.
            if (Device == null) firstLaunch = true;

            Device = d;

            // Defaults are reloaded on every device change so that a previous device's overrides
            // do not stay in place when the new device has none for that parameter.
            foreach (Parameter p in Tools.Tools.GenericDeSerializeList<Parameter>("TrendDurationCalculator.Resources.Parameters.xml"))
            {
                ParametersList[p.Id].Title = p.Title;
                ParametersList[p.Id].MemorySize = p.MemorySize;
            }

            // Parameters changing by device
            foreach (Parameter p in Device.ParametersOverrideList)
            {
                // The overrides run after the defaults, so the device's title and size win. An Id
                // outside the list throws ArgumentOutOfRangeException.
                ParametersList[p.Id].Title = p.Title;
                ParametersList[p.Id].MemorySize = p.MemorySize;
            }

            foreach (Parameter p in ParametersList)
            {
                if (firstLaunch)
                { 
                    p.IsChecked = true;
                    p.IsCheckedForOldDevice = true;
                    // Handlers are attached once, on the first launch only, so switching devices
                    // never subscribes the same parameter twice.
                    p.PropertyChanged += Parameter_PropertyChanged;
                }

                if (Device.ParametersAlwaysCheckedList.Contains(p.Title))
                {
                    if (p.IsEnabled) p.IsCheckedForOldDevice = p.IsChecked;                     
                    p.IsEnabled = false;
                    p.IsChecked = true;
                }
                else if (Device.ParametersDisabledList.Contains(p.Title))
                {
                    if (p.IsEnabled) p.IsCheckedForOldDevice = p.IsChecked;                                 
                    p.IsEnabled = false;
                    p.IsChecked = false;
                }
                else
                {
                    // An already enabled parameter keeps its current check. Only one coming out of
                    // a locked or disabled state gets its saved choice back.
                    if (!p.IsEnabled) p.IsChecked = p.IsCheckedForOldDevice;
                    p.IsEnabled = true;
                }
            }

            // On the first launch this also resets every enabled harmonic to its full Min..Max
            // range with OddOnly off.
            if (firstLaunch) CheckAll();

            DurationCalcul();
        }

        private void Parameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DurationCalcul();
        }

        public void CheckAll()
        {
            // Locked and disabled parameters are skipped, so they keep their forced states.
            foreach (Parameter p in ParametersList.Where(o => o.IsEnabled))
            {
                // Checked
                p.IsChecked = true;

                // Harmonic
                if (p.GetType() == typeof(Harmonic))
                {
                    Harmonic h = (Harmonic)p;
                    h.OddOnly = false;
                    h.HarmonicStart = h.HarmonicMin;
                    h.HarmonicStop = h.HarmonicMax;
                }
            }

            DurationCalcul();
        }

        public void UnCheckAll()
        {
            foreach (Parameter p in ParametersList)
            {
                // Always-checked parameters keep both flags. Every other one also loses its saved
                // choice, so a device that later frees it restores it unchecked.
                if (Device == null || !Device.ParametersAlwaysCheckedList.Contains(p.Title))
                {
                    p.IsChecked = false;
                    p.IsCheckedForOldDevice = false;
                }
            }           

            DurationCalcul();
        }

        public void DurationCalcul()
        {
            // Until the first device arrives there are no header sizes or page counts to compute
            // with, and nothing to write the result to.
            if (Device == null) return;

            int recordSampleSize = 0;

            foreach (Parameter p in ParametersList.Where(o => o.IsChecked))
            {
                if (p.GetType() == typeof(Harmonic))
                {
                    var h = (Harmonic)p;

                    if (h.OddOnly)
                    {
                        // The odd orders up to Stop, less those below Start. For example, 1..50
                        // and 1..49 give 25 harmonics, 2..50 gives 24 and 3..3 gives 1.
                        int harmonicCount = (h.HarmonicStop + 1) / 2 - h.HarmonicStart / 2;
                        recordSampleSize += harmonicCount * h.MemorySize;
                    }
                    else
                    {
                        // Both ends are counted: Start 2 and Stop 50 give 49 orders, each taking
                        // MemorySize.
                        int harmonicCount = (h.HarmonicStop - h.HarmonicStart + 1);
                        recordSampleSize += harmonicCount * h.MemorySize;
                    }
                }
                else
                {
                    recordSampleSize += p.MemorySize;
                }
            }

            // The device's per-sample header is added once per sample, whichever parameters are
            // checked.
            recordSampleSize += Device.RecordSampleHeader;

            // Calcul recording duration
            if (recordSampleSize != 0)
            {
                // Integer division keeps only whole samples per page, and the first page is
                // smaller by RecordHeader. With a sample size of 201 and a RecordHeader of 4, both
                // page1 and pageN are 163.
                var page1 = (32767 - Device.RecordHeader) / recordSampleSize;
                var pageN = 32767 / recordSampleSize;
                // The long cast keeps the page product from overflowing int. With 1000 pages: 163
                // + 999 * 163 = 163000 samples.
                var samples = page1 + (long)(Device.MemoryPageCapacity - 1) * pageN;

                // The period is multiplied by TicksPerSecond, so it is read as seconds. For
                // example, 163000 samples at 1 s give 45 h 16 min 40 s.
                TimeSpan time = new TimeSpan(samples * ParameterAcquiringPeriod.GetPeriod() * TimeSpan.TicksPerSecond);

                Device.RecordingTimeSpan = time;
            }
            else
            {
                // This happens only when no parameter is checked and RecordSampleHeader is 0.
                Device.RecordingTimeSpan = new TimeSpan(0);
            }
        }

    }
}
