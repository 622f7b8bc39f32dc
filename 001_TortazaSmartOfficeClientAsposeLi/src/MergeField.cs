using System;
using System.Collections;
using Aspose.Words.Fields;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    /// <summary>
    /// A MERGEFIELD in a document, found from its FieldStart. Its name can be replaced by the
    /// system merge code that MergeCode gives for it.
    /// </summary>
    public class MergeField
    {
        private FieldMergeField _field;

        public MergeField(FieldStart fieldStart)
        {
            _field = (FieldMergeField)fieldStart.GetField();
        }

        /// <summary>Field name to merge code.</summary>
        public Hashtable MergeCode { get; set; }

        /// <summary>The field's name without quotes, switches or spaces around it.</summary>
        public string FilteredName
        {
            get { return _field.FieldName.Trim().Trim('"').Trim(); }
        }

        /// <summary>Writes the merge code found for this field's name into its field code.</summary>
        public void UpdateFieldCode()
        {
            if (MergeCode != null && MergeCode.ContainsKey(FilteredName))
            {
                _field.FieldName = Convert.ToString(MergeCode[FilteredName]);
            }
        }
    }
}
