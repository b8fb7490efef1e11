/*
 * Keeps two mutually exclusive language flags in step with the localization culture and opens the
 * About window. Setting either flag to true clears the other and sets LocalizeDictionary's culture
 * to fr-FR or en-US. Setting a flag to false changes nothing else, so the recursive clear stops
 * after one step. The constructor picks the starting language from the thread's current culture.
 */
using WPFLocalizeExtension.Engine;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Globalization;
using System.Windows;
using WPFLocalizeExtension.Extensions;

namespace TrendDurationCalculator.ViewModels
{
    public class HeaderViewModel : ViewModelBase
    {
        private bool languageFrSelected { get; set; }
        public bool LanguageFrSelected 
        {
            get
            {
                return languageFrSelected;
            }
            set
            {
                if (languageFrSelected == value)
                    return;
                languageFrSelected = value;
                RaisePropertyChanged("LanguageFrSelected");

                if (value == true)
                {
                    LanguageEnSelected = false;
                    LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo("fr-FR");
                }
            }
        }
        private bool languageEnSelected { get; set; }
        public bool LanguageEnSelected {
            get
            {
                return languageEnSelected;
            }
            set
            {
                if (languageEnSelected == value)
                    return;
                languageEnSelected = value;
                RaisePropertyChanged("LanguageEnSelected");

                if (value == true)
                {
                    LanguageFrSelected = false;
                    LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo("en-US");
                }
            }
        }

        public RelayCommand AboutCommand { get; private set; }

        public HeaderViewModel()
            : base()
        {
            AboutCommand = new RelayCommand(() => DisplayAboutWindow());

            // Only fr-FR and fr-CA select French, and both map to fr-FR; every other culture falls
            // back to English.
            if (System.Globalization.CultureInfo.CurrentCulture.Name == "fr-FR" || System.Globalization.CultureInfo.CurrentCulture.Name == "fr-CA")
                LanguageFrSelected = true;
            else
                LanguageEnSelected = true;
        }

        public void DisplayAboutWindow()
        {
            About aboutWindow = new About();
            // Centers the About window over the main window: with the main window at Top 100 and
            // Height 600 and an About height of 200, Top becomes 100 + (600 - 200) / 2 = 300.
            aboutWindow.Top = Application.Current.MainWindow.Top + (Application.Current.MainWindow.Height - aboutWindow.Height) / 2;
            aboutWindow.Left = Application.Current.MainWindow.Left + (Application.Current.MainWindow.Width - aboutWindow.Width) / 2;
            // Owner ties the About window to the main window, and Show opens it without blocking.
            aboutWindow.Owner = Application.Current.MainWindow;
            aboutWindow.Show();
        }
    }
}
