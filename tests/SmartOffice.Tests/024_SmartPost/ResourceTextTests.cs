using System.Collections;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using Xunit;

namespace SmartOffice.Tests.SmartPost
{
    /// <summary>
    /// The UI texts of SmartPostResource say what the control or message means, not the
    /// resource's own name re-cased ("Btn search", "Fileposting success.").
    /// </summary>
    public class ResourceTextTests
    {
        static string Letters(string s) => Regex.Replace(s.ToLowerInvariant(), "[^a-z0-9]", "");

        [Fact]
        public void NoUiTextIsItsOwnNameReCased()
        {
            var set = new ResourceManager("Tortaza.SmartOffice.Client.SmartPost.SmartPostResource", typeof(Tortaza.SmartOffice.Client.SmartPost.SmartPost).Assembly)
                .GetResourceSet(CultureInfo.InvariantCulture, true, true);
            var named = set.Cast<DictionaryEntry>().Where(e => e.Value is string v && !v.TrimStart().StartsWith("<")).Where(e =>
            {
                string name = (string)e.Key, text = (string)e.Value;
                string key = Regex.Replace(name, @"(\.Text|_TEXT|_TXT|_TOOLTIP)$", "", RegexOptions.IgnoreCase);
                // the whole name ("BtnSearch_TEXT" read as "Btn search"), or a message's words ("MSG_A_B" as "A b.")
                return Regex.Matches(key, "[A-Z]+(?![a-z])|[A-Z]?[a-z]+|[0-9]+").Count > 1 && Letters(text) == Letters(key)
                    || name.StartsWith("MSG_") && text.EndsWith(".") && !text.EndsWith("..") && Letters(text) == Letters(name.Substring(4));
            }).Select(e => e.Key + " = " + e.Value).ToList();
            Assert.Empty(named);
        }
    }
}
