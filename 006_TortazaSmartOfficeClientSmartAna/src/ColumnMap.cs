using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartAnalyser8
{
    /// <summary>
    /// One column group of the report (Resource.ColumnGroup): the template columns, in their
    /// order, and the rows gathered for the group.
    /// </summary>
    internal class ColumnMap
    {
        private Dictionary<string, PropertyMap> _defaultColumnMap = new Dictionary<string, PropertyMap>();
        private Dictionary<string, IEnumerable> _defaultRowMap = new Dictionary<string, IEnumerable>();

        public ColumnMap()
        {
        }

        /// <summary>The setting name in the report template that the rows go under.</summary>
        public string MapName { get; set; }

        public bool IsMultipleColumn { get; private set; }

        /// <summary>Template columns by name; the key order is the column order.</summary>
        public Dictionary<string, PropertyMap> DefaultColumnMap
        {
            get { return _defaultColumnMap; }
        }

        /// <summary>Rows by row key; each value is the list of row dictionaries added under that key.</summary>
        public IDictionary<string, IEnumerable> DefaultRowMap
        {
            get { return _defaultRowMap; }
        }

        /// <summary>
        /// Reads the column elements of a column group: name, desc (resource id of the display
        /// text), recommended.
        /// </summary>
        public void ReadChild(XmlNodeList columns, bool isMultipleColumn)
        {
            IsMultipleColumn = isMultipleColumn;
            foreach (XmlNode column in columns)
            {
                if (column.NodeType != XmlNodeType.Element || column.Attributes[Constants.ATTR_NAME] == null)
                    continue;

                string name = column.Attributes[Constants.ATTR_NAME].Value;
                PropertyMap map = new PropertyMap();
                XmlAttribute desc = column.Attributes[Constants.ATTR_DESC];
                if (desc != null && !string.IsNullOrEmpty(desc.Value))
                {
                    map.Display = ResourceHelper.GetString(desc.Value);
                    if (string.IsNullOrEmpty(map.Display))
                        map.Display = desc.Value;
                }
                XmlAttribute recommended = column.Attributes["recommended"];
                if (recommended != null)
                    map.Recommended = recommended.Value;
                if (!_defaultColumnMap.ContainsKey(name))
                    _defaultColumnMap.Add(name, map);
            }
        }

        public void AddRow(string rowKey, Dictionary<string, PropertyMap> row)
        {
            IEnumerable rows;
            if (!_defaultRowMap.TryGetValue(rowKey, out rows))
            {
                rows = new List<Dictionary<string, PropertyMap>>();
                _defaultRowMap.Add(rowKey, rows);
            }
            ((List<Dictionary<string, PropertyMap>>)rows).Add(row);
        }
    }

    /// <summary>One cell of the report: the value read from the machine and how it is shown.</summary>
    internal class PropertyMap
    {
        public string Value = string.Empty;
        public string Display = string.Empty;
        public string Recommended = string.Empty;
        public string LinkURL = string.Empty;
        public bool Match = true;

        public PropertyMap DeepCopy()
        {
            return (PropertyMap)MemberwiseClone();
        }
    }
}
