using System;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using Aspose.Words.MailMerging;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    /// <summary>
    /// Mail-merge callback that replaces a field whose value contains the table marker with a table
    /// built by the owning Word object.
    /// </summary>
    class HandleMergeFieldEvent : Aspose.Words.MailMerging.IFieldMergingCallback
    {
        Word _word;
        private HandleMergeFieldEvent()
        { }
        public HandleMergeFieldEvent(Word parentObj) {
            this._word = parentObj;
        }
        public void FieldMerging(FieldMergingArgs e)
        {
            try
            {
                // Do we need to insert anything?
                if (_word.RemoveEmptyMergeFields && (e.FieldValue == null))
                    e.Text = string.Empty;
                if (e.FieldValue != null)
                {
                    // Non-string field values are read through their text form.
                    string fieldValue = e.FieldValue.ToString();

                    if (fieldValue.Contains("{{[[EZ-TABLE("))
                    {
                        DocumentBuilder builder = new DocumentBuilder(e.Document);
                        // Move the builder to where the merge field is
                        builder.MoveToDocumentStart();

                        if (builder.MoveToMergeField(e.FieldName))
                        {
                            // We are now at the merge field, so get the paragraph into which it was inserted
                            Paragraph para = builder.CurrentParagraph;
                            // The builder arrives positioned at the merge field, and the full
                            // field value is passed along.
                            _word.InsertMCTable(ref builder, fieldValue);                         
                        }
                    }
                }


            }
            catch (Exception ex) { throw ex; }
        }

        public void ImageFieldMerging(ImageFieldMergingArgs args)
        {
        }

    }
}
