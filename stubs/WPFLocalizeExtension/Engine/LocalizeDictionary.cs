// Stand-in for the WPFLocalizeExtension package, which no registry here serves: only the members
// TrendDurationCalculator calls.
using System.ComponentModel;
using System.Globalization;

namespace WPFLocalizeExtension.Engine
{
    /// <summary>
    /// Holds the culture in which every LocExtension resolves its key.
    /// </summary>
    public class LocalizeDictionary : INotifyPropertyChanged
    {
        private static readonly LocalizeDictionary instance = new LocalizeDictionary();

        public static LocalizeDictionary Instance
        {
            get { return instance; }
        }

        public static CultureInfo CurrentCulture
        {
            get { return Instance.Culture; }
        }

        private CultureInfo culture = CultureInfo.CurrentUICulture;

        public CultureInfo Culture
        {
            get { return culture; }
            set
            {
                if (Equals(culture, value))
                    return;
                culture = value;
                // The markup extensions' bindings and the view models listen to this to follow
                // the new language.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Culture"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private LocalizeDictionary()
        {
        }
    }
}
