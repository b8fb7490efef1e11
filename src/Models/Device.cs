using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;

namespace TrendDurationCalculator.Models
{
    /// <summary>
    /// A recording device model read from DevicesParameters.xml. Sizes are in the units of a
    /// memory page, which holds 32767 of them.
    /// </summary>
    public class Device : ObservableObject
    {
        public string Name { get; set; }

        /// <summary>
        /// Size of the record header, carried by the first page only.
        /// </summary>
        public int RecordHeader { get; set; }

        /// <summary>
        /// Size added to every sample.
        /// </summary>
        public int RecordSampleHeader { get; set; }

        public int MemoryPageCapacity { get; set; }

        public bool DisplayTrendAvert { get; set; }

        /// <summary>
        /// Title and size this device gives to the parameter of the same Id.
        /// </summary>
        public List<Parameter> ParametersOverrideList { get; set; }

        /// <summary>
        /// Titles, after the overrides, of the parameters this device always records.
        /// </summary>
        public List<string> ParametersAlwaysCheckedList { get; set; }

        /// <summary>
        /// Titles, after the overrides, of the parameters this device cannot record.
        /// </summary>
        public List<string> ParametersDisabledList { get; set; }

        private TimeSpan recordingTimeSpan;
        [XmlIgnore]
        public TimeSpan RecordingTimeSpan
        {
            get
            {
                return recordingTimeSpan;
            }

            set
            {
                if (recordingTimeSpan == value) return;
                recordingTimeSpan = value;
                RaisePropertyChanged("RecordingTimeSpan");
            }
        }
    }
}
