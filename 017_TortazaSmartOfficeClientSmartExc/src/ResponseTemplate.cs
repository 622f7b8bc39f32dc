using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// One response template of the SIResponseTemplates resource: where the records of a reply
    /// sit (rootpath/containerpath), the record element, the id path, and its columns in the
    /// order they are written.
    /// </summary>
    internal class ResponseTemplate
    {
        private readonly List<ResponseColumn> _columns = new List<ResponseColumn>();

        internal ResponseTemplate(XElement nodemain)
        {
            requestid = (string)nodemain.Attribute("requestid") ?? string.Empty;
            idpath = (string)nodemain.Attribute("idpath") ?? string.Empty;
            rootpath = (string)nodemain.Attribute("rootpath") ?? string.Empty;
            containerpath = (string)nodemain.Attribute("containerpath") ?? string.Empty;
            recordnode = (string)nodemain.Attribute("recordnode") ?? string.Empty;
            foreach (XElement column in nodemain.Elements())
            {
                _columns.Add(new ResponseColumn(column));
            }
        }

        internal string requestid { get; private set; }
        internal string idpath { get; private set; }
        internal string rootpath { get; private set; }
        internal string containerpath { get; private set; }
        internal string recordnode { get; private set; }

        internal int ColumnCount
        {
            get { return _columns.Count; }
        }

        internal ResponseColumn this[int nIndex]
        {
            get { return nIndex >= 0 && nIndex < _columns.Count ? _columns[nIndex] : null; }
        }
    }
}
