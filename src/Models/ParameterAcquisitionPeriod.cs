using GalaSoft.MvvmLight;

namespace TrendDurationCalculator.Models
{
    /// <summary>
    /// Each unit's value is its length in seconds.
    /// </summary>
    public enum AcquisitionPeriodUnit
    {
        Seconds = 1,
        Minutes = 60,
        Hours = 3600
    }

    /// <summary>
    /// The time between two samples, as the user picks it: a value and a unit.
    /// </summary>
    public class ParameterAcquisitionPeriod : ObservableObject
    {
        private int value = 1;
        public int Value
        {
            get
            {
                return value;
            }

            set
            {
                if (this.value == value) return;
                this.value = value;
                RaisePropertyChanged("Value");
            }
        }

        private AcquisitionPeriodUnit unit = AcquisitionPeriodUnit.Seconds;
        public AcquisitionPeriodUnit Unit
        {
            get
            {
                return unit;
            }

            set
            {
                if (unit == value) return;
                unit = value;
                RaisePropertyChanged("Unit");
            }
        }

        /// <summary>
        /// The period in seconds.
        /// </summary>
        public int GetPeriod()
        {
            return Value * (int)Unit;
        }
    }
}
