/*
 * Static helpers that XmlSerializer uses to read a list or a single object from resources embedded
 * in the executing assembly, and to write an object to a file path. A further helper looks up a
 * localized UI string by key through WPFLocalizeExtension.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using WPFLocalizeExtension.Extensions;

namespace TrendDurationCalculator.Tools
{
    internal static class Tools
    {
        public static List<T> GenericDeSerializeList<T>(string xmlFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
            // xmlFile is a manifest resource name such as "Namespace.Folder.File.xml", not a disk
            // path. If no resource has that name, the stream is null and the StreamReader
            // constructor throws.
            TextReader textReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFile));
            var myContent = (List<T>)serializer.Deserialize(textReader);
            textReader.Close();
            return myContent;
        }

        public static T GenericDeSerialize<T>(string xmlFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            TextReader textReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(xmlFile));
            var myContent = (T)serializer.Deserialize(textReader);
            textReader.Close();
            return myContent;
        }

        public static void GenericSerialize<T>(T data, string xmlFile)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // Unlike the readers, this takes a real file path. StreamWriter creates the file or
            // overwrites an existing one.
            TextWriter textWriter = new StreamWriter(xmlFile);
            serializer.Serialize(textWriter, data);
            textWriter.Close();
        }

        public static string GetUIString(string key)
        {

            var LocExtension = new WPFLocalizeExtension.Extensions.LocExtension(key);
            string STR_TEXT;            
            // The value is resolved for the key and the culture current at the time of the call.
            LocExtension.ResolveLocalizedValue(out STR_TEXT);
            return STR_TEXT;
        }
    }
}
