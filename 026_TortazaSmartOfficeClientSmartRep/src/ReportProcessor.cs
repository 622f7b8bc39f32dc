/*
 * Builds a report from a Word template. Each table is matched to a holding type by the text in its
 * first cell. Matched tables are expanded into one row per policy, with optional per-group
 * subtotal rows and a final summary row; unmatched tables are deleted. All merge fields left in
 * the document are then filled with contact-level values, the template file is overwritten, and a
 * PDF copy is saved next to it and opened. Every step writes through one shared DocumentBuilder,
 * and each filled merge field is removed, so later passes only see fields that earlier passes did
 * not consume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using Table = Aspose.Words.Tables.Table;
using Row = Aspose.Words.Tables.Row;
using MergeField = Tortaza.SmartOffice.Client.AsposeLibEx.MergeField;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// Keeps per-run state in fields that Run sets before any other method uses them, so the
    /// private helpers only work after Run has assigned _doc, _builder and the inputs.
    /// </summary>
    class ReportProcessor
    {
        private Document _doc;
        private DocumentBuilder _builder;
        private string _templateFilePath = String.Empty;
        /// <summary>
        /// Keys are the policy ids given to GetPlcyGroupByRole. Values are the holding-type numbers
        /// that GetTableHoldingType reads from table headers; a table only gets the policies whose
        /// value equals its holding type.
        /// </summary>
        private Dictionary<string, int> _policies = new Dictionary<string, int>();
        private string _contactId = String.Empty;
        private string _dateFormat = String.Empty;
        /// <summary>
        /// Only increased, by IsValidSOMergeField, once for each field name with a disallowed
        /// character; Run shows a notice when it ends above zero.
        /// </summary>
        private int _badMergeFieldCount;
        /// <summary>
        /// Rows 0 and 1 of a table are a heading that is kept as is, and row 0's first cell names
        /// the holding type. Row 2 is the template row copied for each policy.
        /// </summary>
        private const int MERGECODE_BEGIN_ROW_INDEX = 2;

        /// <summary>
        /// Loads the library license before any document is opened. A failure is only logged, so
        /// construction never throws.
        /// </summary>
        public ReportProcessor()
        {
            //Load aspose product license
            try
            {
                // The license comes from embedded resource bytes, read through a memory stream
                // rather than a file path.
                byte[] apl = Resources.Aspose_Total_New;
                var license = new License();
                using (var stream = new System.IO.MemoryStream(apl))
                {
                    license.SetLicense(stream);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Order matters: tables are expanded or deleted first, then page breaks are added, then
        /// the document-wide merge runs over whatever fields are left, and only then are the file
        /// and PDF saved. An empty dateformat turns off date formatting in UpdateDateMCVFormat. Any
        /// exception is logged and the remaining steps are skipped.
        /// </summary>
        public void Run(string templatefile, string contactid, Dictionary<string, int> policies, string dateformat = "")
        {
            try
            {
                _templateFilePath = templatefile;
                _contactId = contactid;
                _policies = policies;
                _dateFormat = dateformat;

                // GetDocument returns null when loading fails, so the DocumentBuilder line then
                // throws and the catch below ends the run.
                _doc = GetDocument(_templateFilePath);
                _builder = new DocumentBuilder(_doc);

                //iterate all tables and expand if holding type found
                List<Table> deleteTableList = new List<Table>();
                NodeCollection tables = _doc.GetChildNodes(NodeType.Table, true);
                for (int idx = 0; idx < tables.Count; idx++)
                {
                    var table = tables[idx] as Table;
                    var holdingType = GetTableHoldingType(table);
                    var policyList = GetPolicyList(holdingType);

                    // A table whose header matches no holding type gets type 0, and GetPolicyList
                    // returns an empty list for 0. So does a matched type with no policies. Either
                    // way the table is removed.
                    if (policyList.Count > 0)
                    {
                        ExpandTable(table, policyList, holdingType);
                    }
                    else
                    {
                        // Removal is deferred to a second loop so the table collection being
                        // indexed is not changed during the expansion loop.
                        deleteTableList.Add(table);
                    }
                }

                //remove unconnected tables
                for (int idx = 0; idx < deleteTableList.Count; idx++)
                {
                    deleteTableList[idx].Remove();
                }

                // The tables are fetched again because deletion changed the set. Starting at 1
                // adds a break after every table except the last; for example, with 3 remaining
                // tables the breaks go after tables 0 and 1.
                tables = _doc.GetChildNodes(NodeType.Table, true);
                for (int idx = 1; idx < tables.Count; idx++)
                {
                    AddPageBreakAfterTable(tables[idx - 1] as Table);
                }

                //iterate remaining document and update data
                ExpandDocument();

                //save updated template
                _doc.Save(_templateFilePath);

                // Bad merge codes were skipped by GetMergeFields but still counted, so the user is
                // told how many before the PDF opens.
                if (_badMergeFieldCount > 0)
                {
                    System.Windows.Forms.MessageBox.Show($"Report will be generated excluding {_badMergeFieldCount} bad merge code(s) found in the selected template.", "SmartOffice Report", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }

                //open pdf file
                System.Diagnostics.Process.Start(SaveAsPdf());
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Walks every paragraph in document order until it passes the last paragraph of the
        /// table's final cell. It then inserts a page break at the next paragraph, which is the
        /// first one after the table. If no paragraph follows, nothing is inserted. Errors are
        /// logged and ignored.
        /// </summary>
        private void AddPageBreakAfterTable(Table table)
        {
            try
            {
                var lastTablePara = table.LastRow.LastCell.LastParagraph;
                bool flag = false;
                var paragraphs = _doc.GetChildNodes(NodeType.Paragraph, true);

                foreach (Paragraph p in paragraphs)
                {
                    if (flag)
                    {
                        // The shared builder is moved here, so its position after this call is
                        // this paragraph, not wherever a previous step left it.
                        _builder.MoveTo(p);
                        _builder.InsertBreak(BreakType.PageBreak);
                        break;
                    }

                    if (p == lastTablePara)
                    {
                        flag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Reloads the just-saved template from disk, so the PDF shows the expanded and merged
        /// content. It writes the PDF beside the template and returns its path, or an empty string
        /// if anything fails, which makes the Process.Start call in Run throw and get logged.
        /// </summary>
        private string SaveAsPdf()
        {
            string pdfpath = string.Empty;
            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(_templateFilePath);
                // Swaps the extension text in the full path, e.g. a template named report.docx
                // gives report.pdf in the same folder.
                var pdffilepath = fileInfo.FullName.Replace(fileInfo.Extension, ".pdf");

                var doc = GetDocument(_templateFilePath);
                var pdfOption = new Aspose.Words.Saving.PdfSaveOptions();
                // Only the first outline level is expanded in the PDF bookmarks, and text is left
                // uncompressed.
                pdfOption.OutlineOptions.ExpandedOutlineLevels = 1;
                pdfOption.TextCompression = Aspose.Words.Saving.PdfTextCompression.None;

                // Page index 0 with the document's own page count exports every page.
                pdfOption.PageCount = doc.PageCount;
                pdfOption.PageIndex = 0;
                doc.Save(pdffilepath, pdfOption);

                pdfpath = pdffilepath;
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return pdfpath;
        }

        /// <summary>
        /// Returns the keys of _policies whose holding type equals the argument. Zero or a negative
        /// type returns an empty list, as does an exception, which is logged.
        /// </summary>
        private List<string> GetPolicyList(int holdingtype)
        {
            List<string> policyList = new List<string>();
            try
            {
                if (holdingtype > 0)
                {
                    policyList = _policies.Where(x => x.Value == holdingtype).Select(y => y.Key).ToList();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return policyList;
        }

        /// <summary>
        /// Returns 0 when the table has no first row or cell, or when the cell text starts with no
        /// known holding-type name.
        /// </summary>
        private int GetTableHoldingType(Table table)
        {
            int result = 0;
            try
            {
                var firstRow = table.FirstRow;
                if (firstRow != null)
                {
                    var firstCell = firstRow.FirstCell;
                    if (firstCell != null)
                    {
                        // Cell text from the library ends with cell and paragraph marks, so
                        // spaces, the cell mark and line breaks are trimmed before the
                        // case-insensitive prefix test.
                        var firstText = firstCell.GetText().Trim(' ', '\a', '\n', '\r').ToLower();

                        //preferable to search with the longest string first
                        Dictionary<int, string> dictHolding = Constants.HOLDING_TYPES.OrderByDescending(x => x.Value.Length).ToDictionary(x => x.Key, x => x.Value);

                        // Names are tried from longest to shortest, so if one name is a prefix of
                        // another, a header starting with the longer name matches it and not the
                        // shorter one. The first match wins.
                        foreach (var item in dictHolding)
                        {
                            if (firstText.StartsWith(item.Value.ToLower()))
                            {
                                result = item.Key;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Detects the file's format and loads it with that format and encoding, falling back to
        /// RTF when detection gives Unknown. Returns null after logging if detection or loading
        /// throws.
        /// </summary>
        private Document GetDocument(string filepath)
        {
            Document result = null;
            try
            {
                FileFormatInfo info = FileFormatUtil.DetectFileFormat(filepath);
                LoadOptions loadOptions = new LoadOptions(string.Empty);
                loadOptions.LoadFormat = info.LoadFormat == LoadFormat.Unknown ? LoadFormat.Rtf : info.LoadFormat;
                loadOptions.Encoding = info.Encoding;
                result = new Document(filepath, loadOptions);
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Rebuilds a matched table: the template rows are cloned and removed, then for each policy
        /// group one filled row per policy is appended, followed by a filled subtotal row when the
        /// template has one. A summary row is added last if the template has a row after row 2. The
        /// table must have at least three rows, since row 2 is read without a check.
        /// </summary>
        private void ExpandTable(Table table, List<string> policyList, int holdingType)
        {
            try
            {
                //item role enum is considerably different
                int partyRole = 0;
                // Only holding type 3 uses role 6; every other matched type uses role 2. The
                // number is passed straight to GetPlcyGroupByRole.
                if (holdingType == 3)
                {
                    partyRole = 6;
                }
                else
                {
                    partyRole = 2;
                }

                DataHelper dataHelper = new DataHelper();

                //{ partyid/groupnumber, {policies list} }, {5430789;9887698, {6875,6877,6879} }, { TRUSTEES, { 4567, 5678 } }
                Dictionary<string, List<string>> policyGroup = dataHelper.GetPlcyGroupByRole(policyList, partyRole);

                int baseRowIndex = MERGECODE_BEGIN_ROW_INDEX;
                int lastRowIndex = table.IndexOf(table.LastRow);
                // A subtotal row exists only when at least one row sits between the base row and
                // the last row. For example, a last row index of 3 gives no subtotal row (-1); a
                // last row index of 4 makes index 3 the subtotal row.
                int subtotalRowIndex = (lastRowIndex > baseRowIndex + 1) ? baseRowIndex + 1 : -1;

                //get copies before removal
                Row baseRow1 = table.Rows[baseRowIndex].Clone(true) as Row;
                // The summary row is the last row only when it sits after the base row. A table
                // whose last row is row 2 has no summary, and its base row is then the only
                // template row.
                Row summaryRow = (lastRowIndex > baseRowIndex) ? (table.Rows[lastRowIndex].Clone(true) as Row) : null;
                Row subtotalRow1 = (subtotalRowIndex < 0) ? null : (table.Rows[subtotalRowIndex].Clone(true) as Row);

                //remove options before expansion
                if (summaryRow != null)
                {
                    // Rows are removed from the highest index down (summary, then subtotal, then
                    // base), so each earlier RemoveAt still points at the intended row.
                    table.Rows.RemoveAt(lastRowIndex);
                }
                if (subtotalRow1 != null)
                {
                    table.Rows.RemoveAt(subtotalRowIndex);
                }
                table.Rows.RemoveAt(baseRowIndex);

                //collect all mergecodefields
                var mergecodefields = GetMergeFields(baseRow1);

                // Collects each group's filled subtotal row so that ExpandSumaryRow can add them
                // up afterwards.
                List<Row> subTotalRowList = new List<Row>();
                foreach (var mPartyId in policyGroup.Keys)
                {
                    var listPolicy = policyGroup[mPartyId];

                    List<Row> policyRowList = new List<Row>();
                    foreach (var mPolicyId in listPolicy)
                    {
                        //insert rows equal to policies
                        //insert after row index = last row index
                        Row baseRow2 = baseRow1.Clone(true) as Row;
                        // Names repeated in the base row are collapsed with Distinct, since
                        // ToDictionary would throw on duplicate keys. Every value starts empty and
                        // is filled by GetMergeCodeValues with the group key and this policy id.
                        Dictionary<string, string> mcv = mergecodefields.Distinct().ToList().ToDictionary(x => x, x => string.Empty);

                        //deduce mergecodes from policyid
                        dataHelper.GetMergeCodeValues(ref mcv, mPartyId, mPolicyId);

                        //update dates as per format
                        UpdateDateMCVFormat(ref mcv);

                        if (mcv.ContainsKey("Beneficiary2Name"))
                        {
                            //ref expandDocument() bug.
                            //Beneficiary2Name is getting assigned from 1st primary rsk_beneficiary.beneficiaryname
                            //Retrieve the correct content i.e. contingent rsk_beneficiary.beneficiaryname
                            var contingentBeneficiaryName = dataHelper.GetContingentBeneficiaryName(mPolicyId);
                            mcv["Beneficiary2Name"] = contingentBeneficiaryName;
                        }

                        // Each new row goes after the current last row, so rows come out in group
                        // order, then policy order, with each group's subtotal following its own
                        // policy rows.
                        int baseRowPosition = table.IndexOf(table.LastRow) + 1;//insert after last row
                        table.Rows.Insert(baseRowPosition, baseRow2);
                        // The row is filled only after it is inserted, because ExpandRow moves the
                        // document-wide builder into the row's fields, which must already be in
                        // the document.
                        ExpandRow(baseRow2, mcv);
                        policyRowList.Add(baseRow2);
                    }

                    //insert subtotal rows equal to policy group
                    //insert subtotal row after last row index
                    if (subtotalRow1 != null)
                    {
                        Row subtotalRow2 = subtotalRow1.Clone(true) as Row;
                        table.Rows.Insert(table.IndexOf(table.LastRow) + 1, subtotalRow2);

                        // Only the group's first policy id is passed; it is used just for
                        // subtotal-row fields that are not total codes.
                        ExpandSubtotalRow(policyRowList.ToArray(), subtotalRow2, mPartyId, listPolicy[0]);
                        subTotalRowList.Add(subtotalRow2);
                    }
                }

                //insert summary row at the last
                if (summaryRow == null) return;
                // With no template summary row the method ends here, after the last group.
                Row summaryRow2 = summaryRow.Clone(true) as Row;
                table.Rows.Insert(table.IndexOf(table.LastRow) + 1, summaryRow2);
                if (subtotalRow1 != null) //3rd area has sub total
                {
                    //summaryrow = special updation for area 3
                    ExpandSumaryRow(subTotalRowList.ToArray(), summaryRow2);
                }
                else
                {
                    //summaryrow = normal updation for area 1,2 and 4
                    ExpandSumaryRow(table);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Every non-empty value, not only ones whose names suggest dates, is passed through
        /// Util.GetFormattedDate and replaced by its result. Empty values stay empty. An empty
        /// _dateFormat leaves the dictionary unchanged.
        /// </summary>
        private void UpdateDateMCVFormat(ref Dictionary<string, string> MCV)
        {
            try
            {
                if (string.IsNullOrEmpty(_dateFormat)) return;

                // Keys are read by position while only their values are reassigned; the key set
                // itself never changes in this loop.
                for (int i = 0; i < MCV.Keys.Count; i++)
                {
                    var key = MCV.Keys.ElementAt<string>(i);
                    var val = MCV[key].Trim();
                    if (!string.IsNullOrEmpty(val))
                    {
                        val = Util.GetFormattedDate(val, _dateFormat);
                        MCV[key] = val;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// For each merge field in the row whose name has a value in MCV, removes the field and
        /// writes the value in its place. Fields without a key, such as invalid names left out by
        /// GetMergeFields, stay in the row for ExpandDocument's document-wide pass.
        /// </summary>
        private void ExpandRow(Row tableRow, Dictionary<string, string> MCV)
        {
            try
            {
                // The builder is moved to each merge field of this row itself, so fields with the
                // same name elsewhere in the document are left alone.
                foreach (Cell cell in tableRow.Cells)
                {
                    NodeCollection fields = cell.GetChildNodes(NodeType.FieldStart, true);
                    foreach (FieldStart field in fields)
                    {
                        if (field.FieldType == FieldType.FieldMergeField)
                        {
                            MergeField mergeField = new MergeField(field);
                            var fieldName = mergeField.FilteredName;
                            if ((MCV.ContainsKey(fieldName)) && MoveToOwnMergeField(field))
                            {
                                var valueToInsert = MCV[fieldName];
                                // Percent codes get two decimals and a percent sign, e.g. 12.5
                                // becomes 12.50%. Empty values are written unchanged.
                                if (Constants.STRING_PERCENT_MERGECODE.Contains(fieldName))
                                {
                                    if (!String.IsNullOrEmpty(valueToInsert))
                                    {
                                        valueToInsert = String.Format("{0:0.00}%", valueToInsert.ToDouble());
                                    }
                                }
                                else if (!Constants.STRING_VALUE_MERGECODE.Contains(fieldName))
                                {
                                    //format to dollar value
                                    if (!String.IsNullOrEmpty(valueToInsert) && valueToInsert.IsDouble())
                                    {
                                        // Codes that are in neither constant list are treated as
                                        // money when the value parses as a number, e.g. 1234.5 is
                                        // written as $1,234.50. Text that does not parse is
                                        // written as is.
                                        valueToInsert = String.Format("${0:0,0.00}", valueToInsert.ToDouble());
                                    }
                                }
                                _builder.Write(valueToInsert);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Places the builder just after the field, then removes the field, so the next Write
        /// appears where the field was. Returns false, without moving the builder, when no field
        /// can be built from the start node.
        /// </summary>
        private bool MoveToOwnMergeField(FieldStart fieldStart)
        {
            Field f = fieldStart.GetField();
            if (f == null) return false;
            _builder.MoveToField(f, true);
            f.Remove();
            return true;
        }

        /// <summary>
        /// Fills one group's subtotal row. A TOTAL or SUBTOTAL_1 to SUBTOTAL_3 field becomes the
        /// dollar sum of the same column across that group's filled policy rows. Any other field is
        /// looked up individually with the group key and the group's first policy id, then
        /// date-formatted.
        /// </summary>
        private void ExpandSubtotalRow(Row[] rows, Row subtotalRow, string contactid, string policyid)
        {
            try
            {
                foreach (Cell cell in subtotalRow.Cells)
                {
                    NodeCollection fields = cell.GetChildNodes(NodeType.FieldStart, true);
                    foreach (FieldStart field in fields)
                    {
                        if (field.FieldType == FieldType.FieldMergeField)
                        {
                            MergeField mergeField = new MergeField(field);
                            var mergeCode = mergeField.FilteredName;
                            int partNo = -1;
                            // TOTAL sums the whole cell text. SUBTOTAL_n sums only the n-th line
                            // of each cell, for cells that stack several amounts.
                            switch (mergeCode.ToUpper())
                            {
                                case "TOTAL": partNo = 0; break;
                                case "SUBTOTAL_1": partNo = 1; break;
                                case "SUBTOTAL_2": partNo = 2; break;
                                case "SUBTOTAL_3": partNo = 3; break;
                            }

                            if (partNo >= 0)
                            {
                                double dTotal = 0;
                                // The column is found by the cell's position in this row, so
                                // policy rows must have at least as many cells as the subtotal
                                // row.
                                var index = subtotalRow.IndexOf(cell);
                                foreach (Row r in rows)
                                {
                                    // get col contents by row and sub total them
                                    string text = r.Cells[index].GetText();
                                    dTotal += GetSubTotal(text, partNo);
                                }
                                MoveToOwnMergeField(field);
                                _builder.Write(string.Format("${0:0,0.00}", dTotal));
                            }
                            else
                            {
                                // A one-entry dictionary means each non-total field costs its own
                                // GetMergeCodeValues call.
                                DataHelper dataHelper = new DataHelper();
                                var MCV = new Dictionary<string, string>() { { mergeCode, string.Empty } };
                                dataHelper.GetMergeCodeValues(ref MCV, contactid, policyid);
                                UpdateDateMCVFormat(ref MCV);

                                MoveToOwnMergeField(field);
                                _builder.Write(MCV[mergeCode]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Used when the template has a subtotal row. Every merge field in the summary row,
        /// whatever its name, becomes the dollar sum of the whole cell text in the same column of
        /// all subtotal rows.
        /// </summary>
        private void ExpandSumaryRow(Row[] subtotalRows, Row summaryRow)
        {
            try
            {
                foreach (Cell cell in summaryRow.Cells)
                {
                    NodeCollection fields = cell.GetChildNodes(NodeType.FieldStart, true);
                    foreach (FieldStart field in fields)
                    {
                        if (field.FieldType == FieldType.FieldMergeField)
                        {
                            MergeField mergeField = new MergeField(field);
                            // Part 0 takes the whole cell, which holds the single amount written
                            // into each subtotal cell.
                            int partNo = 0;
                            double dTotal = 0;
                            var index = summaryRow.IndexOf(cell);
                            foreach (Row r in subtotalRows)
                            {
                                // get col contents by row and sub total them
                                string text = r.Cells[index].GetText();
                                dTotal += GetSubTotal(text, partNo);
                            }
                            MoveToOwnMergeField(field);
                            _builder.Write(string.Format("${0:0,0.00}", dTotal));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Used when the template has no subtotal row. TOTAL and SUBTOTAL_n fields in the last row
        /// are summed over every row from index 2 up to the row before it, which are the policy
        /// rows added by ExpandTable. Other fields are left for ExpandDocument.
        /// </summary>
        private void ExpandSumaryRow(Table table)
        {
            try
            {
                Row lastRow = table.LastRow;
                foreach (Cell cell in lastRow.Cells)
                {
                    NodeCollection fields = cell.GetChildNodes(NodeType.FieldStart, true);
                    foreach (FieldStart field in fields)
                    {
                        if (field.FieldType == FieldType.FieldMergeField)
                        {
                            MergeField mergeField = new MergeField(field);
                            var mergeCode = mergeField.FilteredName;
                            int partNo = -1;
                            switch (mergeCode.ToUpper())
                            {
                                case "TOTAL": partNo = 0; break;
                                case "SUBTOTAL_1": partNo = 1; break;
                                case "SUBTOTAL_2": partNo = 2; break;
                                case "SUBTOTAL_3": partNo = 3; break;
                            }

                            if (partNo >= 0)
                            {
                                double dTotal = 0;
                                var index = lastRow.IndexOf(cell);
                                // The upper bound is the summary row's own index, so it is never
                                // added to itself.
                                for (int i = MERGECODE_BEGIN_ROW_INDEX; i < table.IndexOf(lastRow); i++)
                                {
                                    // get col contents by row and sub total them
                                    string text = table.Rows[i].Cells[index].GetText();
                                    dTotal += GetSubTotal(text, partNo);
                                }
                                MoveToOwnMergeField(field);
                                _builder.Write(string.Format("${0:0,0.00}", dTotal));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Turns one cell's text into a number for totals. Part 0 uses the whole trimmed text;
        /// parts 1 to 3 use that line of the cell. A leading dollar sign is dropped, and text that
        /// does not parse counts as 0.
        /// </summary>
        private double GetSubTotal(string text, int partno)
        {
            double result = 0;
            try
            {
                //remove cell chars
                switch (partno)
                {
                    // With current-culture parsing, a value written earlier as $1,234.50 becomes
                    // 1234.5 here, because the default number style accepts the thousands
                    // separator.
                    case 0: //subtotal row: as it is without split
                        text = text.Trim(' ', '\a', '\n', '\r');
                        break;
                    case 1:
                    case 2:
                    case 3:
                        // Line breaks are kept here so that the split below can still separate the
                        // lines.
                        text = text.Trim(' ', '\a');

                        //split by paragraph
                        string[] arr = text.Split(new[] { '\r', '\n' }, StringSplitOptions.None);
                        // When the cell has fewer lines than partno, the part is empty and counts
                        // as 0.
                        if (arr.Length >= partno)
                        {
                            // For example, cell text "$100\r$250" with part 2 splits into ["$100",
                            // "$250"], takes "$250", and returns 250.
                            text = arr[partno - 1];
                        }
                        else
                        {
                            text = string.Empty;
                        }
                        break;
                    default:
                        text = text.Trim(' ', '\a', '\n', '\r');
                        break;
                }

                //arr length can be <= partno
                double val = 0;
                text = text.TrimStart('$');
                if (double.TryParse(text, out val))
                {
                    result = val;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }

        /// <summary>
        /// Lists the names of merge fields in the row that pass IsValidSOMergeField, in the order
        /// found. Duplicates are kept, and invalid names are left out but counted as bad.
        /// </summary>
        private List<string> GetMergeFields(Row tableRow)
        {
            List<string> lstfield = new List<string>();
            try
            {
                foreach (Cell cell in tableRow.Cells)
                {
                    NodeCollection fields = cell.GetChildNodes(NodeType.FieldStart, true);
                    foreach (FieldStart field in fields)
                    {
                        if (field.FieldType == FieldType.FieldMergeField)
                        {
                            MergeField mergeField = new MergeField(field);
                            if (IsValidSOMergeField(mergeField.FilteredName))
                            {
                                lstfield.Add(mergeField.FilteredName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return lstfield;
        }

        /// <summary>
        /// Accepts a name made only of ASCII letters, digits, hyphens and underscores. An empty
        /// name passes because the loop never runs. Each rejection adds one to _badMergeFieldCount
        /// and is logged.
        /// </summary>
        private bool IsValidSOMergeField(string field)
        {
            bool flag = true;
            try
            {
                //0-9,A-Z,a-z, - or _
                foreach (char c in field)
                {
                    if ((c >= '0' && c <= '9') ||
                        (c >= 'A' && c <= 'Z') ||
                        (c >= 'a' && c <= 'z') ||
                        c == '-' || c == '_')
                    {
                        continue;
                    }
                    else
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Counting is done here so a rejected name is recorded even if the loop ends
                // early.
                if (!flag)
                {
                    _badMergeFieldCount += 1;
                    Util.LogMessage("Document contains invalid MergeField :" + field);
                }
            }
            return flag;
        }

        /// <summary>
        /// Fills every merge field still left in the document, including those outside expanded
        /// tables and those that the row methods did not consume. The value comes from one lookup
        /// by contact id alone, the same for every occurrence of a name.
        /// </summary>
        private void ExpandDocument()
        {
            try
            {
                var mergecodefields = _doc.MailMerge.GetFieldNames();
                DataHelper dataHelper = new DataHelper();
                var MCV = mergecodefields.Distinct().ToList().ToDictionary(x => x, x => string.Empty);
                // The policy id is empty, so these values are fetched for the contact only, not
                // for any single policy.
                dataHelper.GetMergeCodeValues(ref MCV, _contactId, string.Empty);

                UpdateDateMCVFormat(ref MCV);

                foreach (var mc in MCV.Keys)
                {
                    _builder.MoveToDocumentStart();
                    // MoveToMergeField removes the field it lands on, so each pass consumes one
                    // occurrence. The loop ends when no field with that name is left.
                    var mcFound = _builder.MoveToMergeField(mc);
                    while (mcFound)
                    {
                        _builder.Write(MCV[mc]);
                        mcFound = _builder.MoveToMergeField(mc);//move to next found
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }
    }
}
