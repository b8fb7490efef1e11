using System.Xml.Serialization;
using GalaSoft.MvvmLight;

namespace TrendDurationCalculator.Models
{
    /// <summary>
    /// A trend parameter read from Parameters.xml. MemorySize is what one sample of it takes in a
    /// record; Id is its position in the list.
    /// </summary>
    [XmlInclude(typeof(Harmonic))]
    public class Parameter : ObservableObject
    {
        public int Id { get; set; }

        public int MemorySize { get; set; }

        /// <summary>
        /// The user's choice, kept while a device locks the parameter and given back when it is
        /// free again.
        /// </summary>
        public bool IsCheckedForOldDevice { get; set; }

        private string title;
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                if (title == value) return;
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        private bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                if (isChecked == value) return;
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// False until the first device is set, so the view cannot change a parameter before
        /// there is a device to compute for.
        /// </summary>
        private bool isEnabled;
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }
    }
}
