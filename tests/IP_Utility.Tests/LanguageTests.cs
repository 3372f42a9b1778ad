using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using IP_Utility.Parameter;
using Xunit;

namespace IP_Utility.Tests
{
    public class LanguageTests
    {
        // the tables CText.ChangeLanguage parses, one for each language of the combo
        static readonly string[] Tables =
        {
            "cs_CZ", "es_ES", "en_US", "fr_FR", "hu_HU", "it_IT", "ja_JP",
            "nl_NL", "ro_RO", "ru_RU", "zh_CN", "zh_TW", "pl_PL"
        };

        static string StringsFolder()
        {
            for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                var p = Path.Combine(d.FullName, "src", "Properties", "Strings");
                if (Directory.Exists(p)) return p;
            }
            throw new DirectoryNotFoundException("src/Properties/Strings");
        }

        [Fact]
        public void EveryTableHoldsEveryTextFieldOfCTextAndNothingElse()
        {
            // the text fields ChangeLanguage sets (not the constants)
            var fields = typeof(CText).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => !f.IsLiteral && !f.IsInitOnly && f.FieldType == typeof(string))
                .Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal).ToList();
            Assert.NotEmpty(fields);

            var folder = StringsFolder();
            foreach (var name in Tables)
            {
                var root = XDocument.Parse(File.ReadAllText(Path.Combine(folder, name + ".xml")))
                    .Elements("STRING_TABLE").Single();
                var elements = root.Elements().ToList();
                var names = elements.Select(e => e.Name.LocalName).OrderBy(n => n, StringComparer.Ordinal).ToList();
                Assert.True(fields.SequenceEqual(names),
                    string.Format("{0}: missing [{1}], extra or repeated [{2}]", name,
                        string.Join(", ", fields.Except(names)),
                        string.Join(", ", names.Where(n => !fields.Contains(n) || names.Count(m => m == n) > 1).Distinct())));
                Assert.All(elements, e => Assert.False(string.IsNullOrWhiteSpace(e.Value), name + ": " + e.Name + " is empty"));
            }
        }
    }
}
