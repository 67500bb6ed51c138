using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Talretec.Controls;
using Xunit;

namespace Framework.Tests
{
    /// <summary>
    /// Password.Init loads a dictionary of Talretec.Foundation.UI.dll by its pack path and takes the
    /// password box's style from it by key. The compiled dictionary (BAML) can't be loaded here, but
    /// its resource name and the names it holds can be read.
    /// </summary>
    public class PasswordStyleTests
    {
        private static string Root([CallerFilePath] string path = null) => Path.Combine(Path.GetDirectoryName(path), "..", "..");

        [Fact]
        public void The_dictionary_Password_loads_is_in_the_framework_and_holds_the_style_it_asks_for()
        {
            string code = File.ReadAllText(Path.Combine(Root(), "011_Talretec", "src", "Controls", "Widgets", "Password.cs"));
            string source = Regex.Match(code, @"new Uri\(""/Talretec\.Foundation\.UI;component/([\w/]+)\.xaml""").Groups[1].Value;
            string key = Regex.Match(code, @"impl\.Style = rd\[""(\w+)""\] as Style").Groups[1].Value;
            Assert.Equal("Themes/Edit", source);

            byte[] baml = null;
            using (Stream resources = typeof(Engine).Assembly.GetManifestResourceStream("Talretec.Foundation.UI.g.resources"))
            using (var reader = new ResourceReader(resources))
            {
                foreach (DictionaryEntry entry in reader.Cast<DictionaryEntry>().Where(e => (string)e.Key == source.ToLowerInvariant() + ".baml"))
                {
                    baml = new BinaryReader((Stream)entry.Value).ReadBytes(1 << 20);
                }
            }
            Assert.True(baml != null, source + ".xaml is not in the framework's resources");
            string text = Encoding.UTF8.GetString(baml);
            Assert.Contains(key, text);
            // The text host the password box looks up in its template.
            Assert.Contains("PART_ContentHost", text);
        }
    }
}
