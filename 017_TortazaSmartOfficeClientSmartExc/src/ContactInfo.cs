using System.Collections.Generic;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// A contact found for the Do-Not-Call export, with the phones read from the search reply.
    /// The properties are public because LinqUtil.AsDataTable builds the picker's grid columns from
    /// them.
    /// </summary>
    internal class ContactInfo
    {
        public string ContactID { get; set; }
        public string Name { get; set; }
        public string ContactType { get; set; }
        public string LastName { get; set; }
        public string PhonesCount { get; set; }
        public IEnumerable<XElement> Phones { get; set; }
    }
}
