/*
 * Harmonic is a Parameter that covers a range of harmonic orders, with an option to count only odd
 * orders. The user picks HarmonicStart and HarmonicStop inside the HarmonicMin to HarmonicMax
 * bounds that HarmonicOrders lists. Each setter returns early on an unchanged value and otherwise
 * raises PropertyChanged. ParametersListViewModel listens for that event and recomputes the
 * recording duration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TrendDurationCalculator.Models
{
    public class Harmonic : Parameter
    {
        private bool oddOnly { get; set; }
        public bool OddOnly
        {
            get
            {
                return oddOnly;
            }

            set
            {
                // The early return keeps a repeated assignment, such as CheckAll resetting an
                // already false flag, from raising PropertyChanged and starting another recompute.
                if (oddOnly == value) return;
                oddOnly = value;
                RaisePropertyChanged("OddOnly");
            }
        }

        private int harmonicMax;
        public int HarmonicMax
        {
            get
            {
                return harmonicMax;
            }

            set
            {
                if (harmonicMax == value) return;
                harmonicMax = value;
                // CheckAll copies HarmonicMin and HarmonicMax into HarmonicStart and HarmonicStop.
                // A change here reaches the selection only after the next CheckAll.
                RaisePropertyChanged("HarmonicMax");
            }
        }

        private int harmonicMin;
        public int HarmonicMin
        {
            get
            {
                return harmonicMin;
            }

            set
            {
                if (harmonicMin == value) return;
                harmonicMin = value;
                RaisePropertyChanged("HarmonicMin");
            }
        }

        /// <summary>
        /// The orders the view offers as start and stop, HarmonicMin to HarmonicMax.
        /// </summary>
        [XmlIgnore]
        public List<int> HarmonicOrders
        {
            get
            {
                // The count is inclusive: Min 1 and Max 50 give 1..50, fifty entries. Max equal to
                // Min - 1 gives an empty list, and anything lower makes Enumerable.Range throw
                // ArgumentOutOfRangeException.
                return Enumerable.Range(HarmonicMin, HarmonicMax - HarmonicMin + 1).ToList();
            }
        }

        /// <summary>
        /// The setters do not enforce Min ≤ Start ≤ Stop ≤ Max. The count in DurationCalcul takes
        /// Start and Stop as they are.
        /// </summary>
        private int harmonicStop { get; set; }
        public int HarmonicStop
        {
            get
            {
                return harmonicStop;
            }

            set
            {
                if (harmonicStop == value) return;
                harmonicStop = value;
                RaisePropertyChanged("HarmonicStop");
            }
        }

        private int harmonicStart { get; set; }
        public int HarmonicStart
        {
            get
            {
                return harmonicStart;
            }

            set
            {
                if (harmonicStart == value) return;
                harmonicStart = value;
                RaisePropertyChanged("HarmonicStart");
            }
        }
    }
}
