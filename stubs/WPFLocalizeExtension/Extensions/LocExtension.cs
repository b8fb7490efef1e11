// Stand-in for the WPFLocalizeExtension package, which no registry here serves: only the members
// TrendDurationCalculator calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Data;
using System.Windows.Markup;
using WPFLocalizeExtension.Engine;

namespace WPFLocalizeExtension.Extensions
{
    /// <summary>
    /// Resolves a key of the form Assembly:Dictionary:Key in the .resx named Dictionary of that
    /// assembly, in LocalizeDictionary's culture. In XAML, {lex:Loc Assembly:Dictionary:Key}.
    /// </summary>
    public class LocExtension : MarkupExtension
    {
        private static readonly Dictionary<string, ResourceManager> resourceManagers = new Dictionary<string, ResourceManager>();

        private readonly string key;

        public LocExtension(string key)
        {
            this.key = key;
        }

        /// <summary>
        /// Returns false, with a null value, when the assembly, the dictionary or the key is not
        /// found.
        /// </summary>
        public bool ResolveLocalizedValue(out string resolvedValue)
        {
            resolvedValue = null;
            var parts = key.Split(':');
            if (parts.Length != 3)
                return false;

            ResourceManager resourceManager;
            lock (resourceManagers)
            {
                var dictionaryName = parts[0] + ":" + parts[1];
                if (!resourceManagers.TryGetValue(dictionaryName, out resourceManager))
                {
                    var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[0])
                        ?? Assembly.Load(parts[0]);
                    // The .resx Dictionary in any folder of the project is embedded as
                    // <namespace>.Dictionary.resources.
                    var resourceName = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + parts[1] + ".resources"));
                    if (resourceName == null)
                        return false;
                    resourceManager = new ResourceManager(resourceName.Substring(0, resourceName.Length - ".resources".Length), assembly);
                    resourceManagers.Add(dictionaryName, resourceManager);
                }
            }

            resolvedValue = resourceManager.GetString(parts[2], LocalizeDictionary.CurrentCulture);
            return resolvedValue != null;
        }

        /// <summary>
        /// Binds the target to LocalizeDictionary's culture, so its text is resolved again after
        /// every language change.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = new Binding("Culture")
            {
                Source = LocalizeDictionary.Instance,
                Converter = new LocConverter(this)
            };
            return binding.ProvideValue(serviceProvider);
        }
    }

    /// <summary>
    /// Kept out of LocExtension, so code that only resolves keys does not load WPF's data types.
    /// </summary>
    internal class LocConverter : IValueConverter
    {
        private readonly LocExtension extension;

        public LocConverter(LocExtension extension)
        {
            this.extension = extension;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text;
            extension.ResolveLocalizedValue(out text);
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
