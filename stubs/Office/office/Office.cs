// Stand-in for the shared Office library (office.dll, namespace Microsoft.Office.Core). Office is a
// host program and is not rebuilt. Only the types the parts call and do not declare themselves:
// 017 (CommandBar.cs) and 021 (Office.cs) keep their own CommandBar declarations and do not
// reference this assembly for them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoEncoding { msoEncodingWestern = 1252, msoEncodingUnicodeLittleEndian = 1200, msoEncodingUTF8 = 65001 }
    public enum MsoDocProperties { msoPropertyTypeNumber = 1, msoPropertyTypeBoolean = 2, msoPropertyTypeDate = 3, msoPropertyTypeString = 4, msoPropertyTypeFloat = 5 }
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    /// <summary>A document's custom properties, kept with the document.</summary>
    public class DocumentProperties : IEnumerable
    {
        readonly List<DocumentProperty> list = new List<DocumentProperty>();
        public int Count => list.Count;
        /// <summary>By name or 1-based index; an unknown name throws, as in Office.</summary>
        public DocumentProperty this[object Index]
        {
            get
            {
                if (Index is string s)
                    return list.FirstOrDefault(p => string.Equals(p.Name, s, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ArgumentException("Invalid property name: " + s);
                return list[Convert.ToInt32(Index) - 1];
            }
        }
        public DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null)
        {
            if (list.Any(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("A property with this name already exists: " + Name);
            var prop = new DocumentProperty(this) { Name = Name, Type = Type is MsoDocProperties t ? t : MsoDocProperties.msoPropertyTypeString, Value = Value };
            list.Add(prop);
            return prop;
        }
        internal void Remove(DocumentProperty p) => list.Remove(p);
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class DocumentProperty
    {
        readonly DocumentProperties owner;
        internal DocumentProperty(DocumentProperties owner) { this.owner = owner; }
        public string Name { get; set; }
        public MsoDocProperties Type { get; set; }
        public object Value { get; set; }
        public void Delete() => owner.Remove(this);
    }

    /// <summary>The host's command bars (toolbars), by name.</summary>
    public class CommandBars : IEnumerable
    {
        readonly List<CommandBar> list = new List<CommandBar>();
        public CommandBars(params string[] builtIn) { foreach (var n in builtIn) list.Add(new CommandBar { Name = n }); }
        public int Count => list.Count;
        public CommandBar this[object Index] => Index is string s
            ? list.FirstOrDefault(b => string.Equals(b.Name, s, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No command bar named " + s)
            : list[Convert.ToInt32(Index) - 1];
        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            var b = new CommandBar { Name = Name as string ?? "Custom " + (list.Count + 1) };
            list.Add(b);
            return b;
        }
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    public class CommandBar
    {
        public string Name { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; } = true;
    }
}
