using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Talretec.Tests
{
    /// <summary>
    /// The strings of a program's en-US string pack as StringManager finds them: the keys of
    /// <c>&lt;App&gt;_strings.xaml</c>, then those of the dictionaries it merges (the framework's).
    /// The pack is compiled to BAML, which needs WPF, so its XAML source is read.
    /// </summary>
    public static class StringPack
    {
        private const string XamlNs = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static Dictionary<string, string> Read(string appName)
        {
            string root = Root();
            var strings = new Dictionary<string, string>();
            XmlDocument pack = Load(Path.Combine(root, appName + ".String.en-US", "en-US", appName + "_strings.xaml"), strings);
            foreach (XmlElement merged in pack.GetElementsByTagName("ResourceDictionary"))
            {
                string source = merged.GetAttribute("Source");
                if (source.Length > 0)
                    Load(Path.Combine(root, "011_Talretec", "src", "Strings", "en-US", Path.GetFileName(source)), strings);
            }
            return strings;
        }

        private static string Root([CallerFilePath] string path = null) => Path.Combine(Path.GetDirectoryName(path), "..");

        private static XmlDocument Load(string path, Dictionary<string, string> strings)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement s in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                string key = s.GetAttribute("Key", XamlNs);
                if (s.LocalName == "String" && !strings.ContainsKey(key))
                    strings.Add(key, s.InnerText);
            }
            return doc;
        }
    }
}
