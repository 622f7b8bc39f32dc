// Stand-in for the MSHTML (Internet Explorer) HTMLDocument coclass, which cannot be created here:
// write() keeps the HTML text and all lists its tags with their attributes, the members the
// program reads through its own mshtml interfaces.
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace mshtml
{
    public class HTMLDocument : IHTMLDocument2
    {
        private readonly StringBuilder _html = new StringBuilder();

        public void write(params object[] psarray)
        {
            foreach (object o in psarray) _html.Append(o);
        }

        public IHTMLElementCollection all
        {
            get
            {
                var list = new List<IHTMLElement>();
                // Elements come only from opening tags in the written text, so MSHTML's implied
                // html, head and body elements are not listed when the text lacks those tags.
                foreach (Match tag in Regex.Matches(_html.ToString(), @"<([A-Za-z][A-Za-z0-9]*)([^>]*)>"))
                {
                    var el = new Element { Tag = tag.Groups[1].Value.ToUpperInvariant() };
                    foreach (Match a in Regex.Matches(tag.Groups[2].Value, @"([A-Za-z_][\w\-:]*)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s""'>/]+))"))
                        el.Attributes[a.Groups[1].Value.ToLowerInvariant()] = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value;
                    list.Add(el);
                }
                return new Collection { Items = list };
            }
        }

        private class Element : IHTMLElement
        {
            public string Tag;
            public Dictionary<string, string> Attributes = new Dictionary<string, string>();
            public string tagName { get { return Tag; } }
            public object getAttribute(string strAttributeName, int lFlags = 0)
            {
                string v;
                return Attributes.TryGetValue(strAttributeName.ToLowerInvariant(), out v) ? v : null;
            }
        }

        private class Collection : IHTMLElementCollection
        {
            public List<IHTMLElement> Items;
            public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
            public object item(object name, object index) { return Items[(int)(index ?? name)]; }
        }
    }
}
