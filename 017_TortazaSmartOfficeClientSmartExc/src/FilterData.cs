/*
 * Holds one date filter's settings, turns them into a readable description, and writes them back
 * into an encoded value string of the form "bs:M-D-Y;off:…;msk:…;span:…;". GetTemplateText picks a
 * text builder by template id. Each builder first calls SplitDateValues, which parses _value into
 * _advFilterValueMap and then into the day, month, year, offset, span and mask fields.
 * GenerateFilterValue rebuilds _value from those fields and from map entries, so a parse must have
 * filled the map first. Some builders also change state: GetRel2SpecDateText moves an offset into
 * _specificValue and sets the operator, and GenerateFilterValue later folds it back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using Tortaza.SmartOffice.Client.SmartExcelReportPlugin.Util;

namespace Tortaza.SmartOffice.Client.SmartExcelReportPlugin
{
    /// <summary>
    /// Only the two internal entry points drive parsing: GetTemplateText, and GenerateFilterValue
    /// together with SetOffSet. Nearly every method catches its own exceptions and logs them
    /// through SmartUtil.LogException, returning an empty string or leaving state as it was at the
    /// failure point.
    /// </summary>
    internal class FilterData
    {
        #region Private Data Members
        /*
         * Class Members
         */

        private Dictionary<string, string> _advFilterValueMap = new Dictionary<string, string>();
        /// <summary>
        /// Both bounds start at the construction time and are replaced only when SplitDateValues
        /// finds a day, month and year that are all positive.
        /// </summary>
        private DateTime _dateFrom = DateTime.Now;
        private DateTime _dateTo = DateTime.Now;
        private eColumnType _eColType;
        private eSQLOP _eSqlop;
        private bool _ignoreDay;
        private bool _ignoreMonth;
        private bool _ignoreYear;
        private bool _isHaving;
        private bool _UIVisible;
        private int _day;
        private int _month;
        private int _year;
        private int _offSetDay;
        private int _offSetMonth;
        private int _offSetYear;
        private int _spanDay;
        private int _spanMonth;
        private int _spanYear;
        /// <summary>
        /// Filled by GetRel2SpecDateText with an offset amount taken out of its field.
        /// GenerateFilterValue (template 2) or SetOffSet puts it back, using _eSqlop for its sign.
        /// </summary>
        private int _specificValue;
        private SIManager _SIManager = SIManager.Instance;
        private string _ColType = string.Empty;
        private string _colName = string.Empty;
        private string _lookupId = string.Empty;
        /// <summary>
        /// Span and offset units hold "d", "m", "y" or empty. SplitDateValues sets each to the
        /// first nonzero part, checking day, then month, then year.
        /// </summary>
        private string _spanUnit = string.Empty;
        private string _offsetUnit = string.Empty;
        private string _sqlop = string.Empty;
        private string _sqlopDesc = string.Empty;
        private string _stat = string.Empty;
        private string _tablename = string.Empty;
        private string _tmpltid = string.Empty;
        private string _uiValue = string.Empty;
        private string _value = string.Empty;
        private string _value1 = string.Empty;
        private string _value2 = string.Empty;
        private string _customizable = string.Empty;
        #endregion 

        #region Internal Data Members

        /// <summary>
        /// The properties read and write their backing fields with no checks. Setting Value only
        /// changes the string; the parsed fields change on the next SplitDateValues call. SQLOP and
        /// eSQLOP are separate fields and are not kept in step by their setters.
        /// </summary>
        internal eColumnType eColumnType { get { return _eColType; } set { _eColType = value; } }
        internal eSQLOP eSQLOP { get { return _eSqlop; } set { _eSqlop = value; } }
        internal bool IgnoreDay { get { return _ignoreDay; } set { _ignoreDay = value; } }
        internal bool IgnoreMonth { get { return _ignoreMonth; } set { _ignoreMonth = value; } }
        internal bool IgnoreYear { get { return _ignoreYear; } set { _ignoreYear = value; } }
        internal bool IsHaving { get { return _isHaving; } set { _isHaving = value; } }
        internal bool IsUIVisible { get { return _UIVisible; } set { _UIVisible = value; } }
        internal int Day { get { return _day; } set { _day = value; } }
        internal int Month { get { return _month; } set { _month = value; } }
        internal int Year { get { return _year; } set { _year = value; } }
        internal int OffSetDay { get { return _offSetDay; } set { _offSetDay = value; } }
        internal int OffSetMonth { get { return _offSetMonth; } set { _offSetMonth = value; } }
        internal int OffSetYear { get { return _offSetYear; } set { _offSetYear = value; } }
        internal int SpanDay { get { return _spanDay; } set { _spanDay = value; } }
        internal int SpanMonth { get { return _spanMonth; } set { _spanMonth = value; } }
        internal int SpanYear { get { return _spanYear; } set { _spanYear = value; } }
        internal int SpecificValue { get { return _specificValue; } set { _specificValue = value; } }
        internal DateTime DateFrom { get { return _dateFrom; } set { _dateFrom = value; } }
        internal DateTime DateTo { get { return _dateTo; } set { _dateTo = value; } }
        internal string ColumnType { get { return _ColType; } set { _ColType = value; } }
        internal string ColName { get { return _colName; } set { _colName = value; } }
        internal string LookupID { get { return _lookupId; } set { _lookupId = value; } }
        internal string OffSetUnit { get { return _offsetUnit; } set { _offsetUnit = value; } }
        internal string SpanUnit { get { return _spanUnit; } set { _spanUnit = value; } }
        internal string SQLOP { get { return _sqlop; } set { _sqlop = value; } }
        internal string SQLOPDESC { get { return _sqlopDesc; } set { _sqlopDesc = value; } }
        internal string Stat { get { return _stat; } set { _stat = value; } }
        internal string TableName { get { return _tablename; } set { _tablename = value; } }
        internal string TemplateID { get { return _tmpltid; } set { _tmpltid = value; } }
        internal string UIValue { get { return _uiValue; } set { _uiValue = value; } }
        internal string Value { get { return _value; } set { _value = value; } }
        internal string Value1 { get { return _value1; } set { _value1 = value; } }
        internal string Value2 { get { return _value2; } set { _value2 = value; } }
        internal string Customizable { get { return _customizable; } set { _customizable = value; } }
        #endregion

        #region Private Function

        /// <summary>
        /// Returns "today", "yesterday" or "tomorrow" only when no day, month or year is given and
        /// exactly one day offset of 0, -1 or +1 is set. Otherwise it joins the GetDescription
        /// parts for day, month and year, skipping ignored ones. For example, day 0 with day offset
        /// 0, month 3 and year 2020 gives "this day in " + "Mar " + "2020".
        /// </summary>
        private string GenerateDateText()
        {
            string strText = string.Empty;
            try
            {
                string strDate = string.Empty;
                // Any positive day, month or year counts as a specific date and rules out the
                // relative-day words.
                bool bSpecific = _day > 0 || _month > 0 || _year > 0;
                
                if (_offSetDay == 0 && _offSetMonth == 0 && _offSetYear == 0 && !bSpecific)
                    strDate = "today";
                else if (_offSetDay == -1 && _offSetMonth == 0 && _offSetYear == 0 && !bSpecific)
                    strDate = "yesterday";
                else if (_offSetDay == 1 && _offSetMonth == 0 && _offSetYear == 0 && !bSpecific)
                    strDate = "tomorrow";
                else
                {
                    StringBuilder strDt = new StringBuilder();
                    if (!_ignoreDay)
                        strDt.Append(GetDescription(eDate.DAY, false));
                    
                    if (!_ignoreMonth)
                        strDt.Append(GetDescription(eDate.MONTH, false));

                    if (!_ignoreYear)
                        strDt.Append(GetDescription(eDate.YEAR, false));

                    strDate = strDt.ToString();
                }

                // The ignore note goes straight after the date text with no space, listing year,
                // month and day in that order. Ignoring only the year gives "(Ignore year,)".
                if (_ignoreDay || _ignoreMonth || _ignoreYear)
                {
                    StringBuilder strIgnoreDate = new StringBuilder();
                    strIgnoreDate.Append("(Ignore ");
                    if (_ignoreYear)
                        strIgnoreDate.Append("year,");
                    if (_ignoreMonth)
                        strIgnoreDate.Append("month,");
                    if (_ignoreDay)
                        strIgnoreDate.Append("day");
                    strIgnoreDate.Append(")");

                    strDate += strIgnoreDate.ToString();
                }

                strText = strDate;
            }

            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
            return strText;
        }

        /// <summary>
        /// Describes template 5. It re-parses first, so _dateFrom and _dateTo reflect the current
        /// value. For example, bs "1-5-2024" with span "10d" gives "From 5 Jan 2024 To 15 Jan
        /// 2024". The month names follow the current culture.
        /// </summary>
        private string GenerateDateRangeText()
        {
            string strText = string.Empty;
            try
            {
                string strDate = string.Empty;

                SplitDateValues();
                // When the year is ignored, it is also dropped from the displayed dates.
                string strDtFormat = _ignoreYear ? "d MMM" : "d MMM yyyy";
                strDate = "From " + _dateFrom.ToString(strDtFormat) + " To " + _dateTo.ToString(strDtFormat);

                if (_ignoreDay || _ignoreMonth || _ignoreYear)
                {
                    StringBuilder strIgnoreDate = new StringBuilder();
                    strIgnoreDate.Append("(Ignore ");
                    if (_ignoreYear)
                        strIgnoreDate.Append("year,");
                    if (_ignoreMonth)
                        strIgnoreDate.Append("month,");
                    if (_ignoreDay)
                        strIgnoreDate.Append("day");
                    strIgnoreDate.Append(")");

                    strDate += strIgnoreDate.ToString();
                }

                // The column name sits outside the markers, and the date phrase sits inside "<--"
                // and "-->".
                strText = _colName + " <--" + strDate + "-->";
            }

            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return strText;
        }
        
        /// <summary>
        /// Describes template 2 as an amount, a before/after word and a base date. It takes the
        /// first nonzero offset, checking year, then month, then day, so the order differs from the
        /// unit order in SplitDateValues. It moves that offset into _specificValue, records its
        /// unit and zeroes the field. That way GenerateDateText below describes the base date
        /// without the moved amount.
        /// </summary>
        private string GetRel2SpecDateText()
        {
            string strText = string.Empty;
            try
            {
                string template = "{0} <--{1}--> <--{2}--> <--{3}-->";
                SplitDateValues();
                string unit = string.Empty;

                // If every offset is zero, _specificValue keeps its previous value (0 on a new
                // object) and the unit suffix stays empty.
                int val = _offSetYear;

                if (val > 0 || val < 0)
                {
                    _specificValue = val;
                    _offsetUnit = "y";
                    _offSetYear = 0;
                    unit = " years";
                }

                else
                {
                    val = _offSetMonth;
                    if (val > 0 || val < 0)
                    {
                        _specificValue = val;
                        _offsetUnit = "m";
                        _offSetMonth = 0;
                        unit = " months";
                    }
                    else
                    {
                        val = _offSetDay;
                        if (val > 0 || val < 0)
                        {
                            _specificValue = val;
                            _offsetUnit = "d";
                            _offSetDay = 0;
                            unit = " days";
                        }
                    }
                }

                // Called after the chosen offset is zeroed. For example, off "0y0m-3d" describes
                // the day part as "this day" rather than the three days.
                string date = GenerateDateText();

                string strVal = string.Empty;
                // The amount is stored as a positive number, and the direction is held only in
                // SQLOP. GenerateFilterValue then adds it to the offset with the sign from SQLOP.
                if (_specificValue < 0)
                {
                    _sqlop = "lt";
                    _sqlopDesc = "is Before";
                    _specificValue = -_specificValue;
                    strVal = _specificValue.ToString() + unit;
                }
                
                else if (_specificValue > 0)
                {
                    _sqlop = "gt";
                    _sqlopDesc = "is After";
                    strVal = _specificValue.ToString() + unit;
                }
                
                else
                {
                    _sqlop = "eq";
                    _sqlopDesc = "relative to";
                    strVal = "no of days";
                }

                // Refreshes the enum from the new code so that the LT checks in
                // GenerateFilterValue and SetOffSet see the new direction.
                _eSqlop = SmartUtil.GetSQLOP(_sqlop);

                strText = string.Format(template, _colName, strVal, _sqlopDesc, date);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return strText;
        }
        
        /// <summary>
        /// Describes template 3 as a span counted from a date. The span unit comes from
        /// SplitDateValues. If no span part is nonzero, the span text is empty and the result reads
        /// "next ".
        /// </summary>
        private string GetNxtPrv2SpecDateText()
        {
            string strText = string.Empty;
            try
            {
                string strTemplate = "{0} in <--{1}--> from <--{2}-->";
                SplitDateValues();
                string strDate = GenerateDateText();
                string strPrevNext = string.Empty;

                switch (_spanUnit)
                {
                    case "y":
                        strPrevNext = _spanYear.ToString() + " years";
                        break;
                    
                    case "m":
                        strPrevNext = _spanMonth.ToString() + " months";
                        break;
                    
                    case "d":
                        strPrevNext = _spanDay.ToString() + " days";
                        break;
                }

                // The sign is detected in the formatted text. For example, span "-2m" gives "-2
                // months", which becomes "previous 2 months"; a zero or positive span becomes
                // "next …".
                if (strPrevNext.Contains("-"))
                    strPrevNext = "previous " + strPrevNext.Replace("-", "");
                else
                    strPrevNext = "next " + strPrevNext;

                strText = string.Format(strTemplate, _colName, strPrevNext, strDate);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return strText;
        }
        
        /// <summary>
        /// Describes template 4 as two relative amounts: the offset as past or future, and the span
        /// as previous or next. For example, off "-1y" with span "2d" gives "Col in &lt;--past 1
        /// years--&gt; from &lt;--next 2 days--&gt;". No base date is included.
        /// </summary>
        private string GetFutPast2NxtPrvText()
        {
            string strText = string.Empty;
            try
            {
                string strTemplate = "{0} in <--{1}--> from <--{2}-->";
                SplitDateValues();

                string strPastFuture = string.Empty;
                
                switch (_offsetUnit)
                {
                    case "y":
                        strPastFuture = _offSetYear.ToString() + " years";
                        break;

                    case "m":
                        strPastFuture = _offSetMonth.ToString() + " months";
                        break;

                    case "d":
                        strPastFuture = _offSetDay.ToString() + " days";
                        break;
                }

                if (strPastFuture.Contains("-"))
                    strPastFuture = "past " + strPastFuture.Replace("-", "");
                else
                    strPastFuture = "future " + strPastFuture;

                string strPrevNext = string.Empty;
                switch (_spanUnit)
                {
                    case "y":
                        strPrevNext = _spanYear.ToString() + " years";
                        break;

                    case "m":
                        strPrevNext = _spanMonth.ToString() + " months";
                        break;

                    case "d":
                        strPrevNext = _spanDay.ToString() + " days";
                        break;
                }

                if (strPrevNext.Contains("-"))
                    strPrevNext = "previous " + strPrevNext.Replace("-", "");
                else
                    strPrevNext = "next " + strPrevNext;

                strText = string.Format(strTemplate, _colName, strPastFuture, strPrevNext);
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return strText;
        }
        #endregion
        #region Internal Functions

        /// <summary>
        /// Writes the fields back into _value, but only when _value already begins with "bs". Any
        /// other value, or an unknown template id, leaves it unchanged. Several templates copy
        /// entries from _advFilterValueMap. If a needed key is missing, the indexer throws, the
        /// catch logs it and _value is not rewritten. A text builder (through SplitDateValues) must
        /// therefore run first.
        /// </summary>
        internal void GenerateFilterValue()
        {
            try
            {
                string strFormat = "bs:{0};off:{1};msk:{2};span:{3};";

                if (_value.StartsWith("bs"))
                {
                    switch (_tmpltid)
                    {
                        case "1": //Specific Date
                            // Base date in month-day-year order, matching what SplitDateValues
                            // reads back. Offsets are written as all three parts, for example
                            // "0y0m-3d".
                            string strBs1 = _month.ToString() + "-" + _day.ToString() + "-" + _year.ToString();
                            string strOffSet1 = _offSetYear.ToString() + "y" + _offSetMonth.ToString() + "m" + _offSetDay.ToString() + "d";

                            string strMask1;

                            if (this.IgnoreYear)
                                strMask1 = "y";
                            else
                                strMask1 = string.Empty;

                            strMask1 += IgnoreMonth ? "m" : string.Empty;
                            strMask1 += IgnoreDay ? "d" : string.Empty;
                            
                            // The span is copied unchanged from the last parse, not rebuilt from
                            // the span fields.
                            string strSpan1 = _advFilterValueMap["span"];
                            
                            this._value = string.Format(strFormat, strBs1, strOffSet1, strMask1, strSpan1);
                            
                            break;
                        
                        // Puts _specificValue back into the offset named by _offsetUnit. With
                        // operator LT and a positive amount it subtracts, otherwise it adds. For
                        // example, 3 days "is Before" gives _offSetDay 0 - 3, which is written as
                        // "off:0y0m-3d".
                        case "2": //Above/Below Specific Date

                            switch (_offsetUnit)
                            {
                                case "d":
                                    _offSetDay += (eSQLOP.LT.CompareTo(_eSqlop) == 0 && _specificValue > 0) ? -_specificValue : _specificValue; 
                                    break;
                                
                                case "m":
                                    _offSetMonth += (eSQLOP.LT.CompareTo(_eSqlop) == 0 && _specificValue > 0) ? -_specificValue : _specificValue; 
                                    break;
                                
                                case "y":
                                    _offSetYear += (eSQLOP.LT.CompareTo(_eSqlop) == 0 && _specificValue > 0) ? -_specificValue : _specificValue; 
                                    break;
                            }

                            
                            string strBs2 = _month.ToString() + "-" + _day.ToString() + "-" + _year.ToString();
                            string strOffSet2 = _offSetYear.ToString() + "y" + _offSetMonth.ToString() + "m" + _offSetDay.ToString() + "d";

                            string strMask2 = IgnoreYear?"y" : string.Empty;
                            strMask2 += IgnoreMonth ? "m" : string.Empty;
                            strMask2 += IgnoreDay ? "d" : string.Empty;

                            string strSpan2 = _advFilterValueMap["span"];

                            this._value = string.Format(strFormat, strBs2, strOffSet2, strMask2, strSpan2);

                            // Clearing the offsets after writing restores the state
                            // GetRel2SpecDateText left, with the amount held only in
                            // _specificValue. Otherwise a second call would add it again and write
                            // -6d.
                            _offSetDay = 0;
                            _offSetMonth = 0;
                            _offSetYear = 0;

                            break;
                        
                        case "3": // Next/Previous To Specific Date
                            
                            string strBs3 = _month.ToString() + "-" + _day.ToString() + "-" + _year.ToString();
                            string strOffSet3 = _offSetYear.ToString() + "y" + _offSetMonth.ToString() + "m" + _offSetDay.ToString() + "d";

                            string strMask3 = IgnoreYear ? "y" : string.Empty;
                            strMask3 += IgnoreMonth ? "m" : string.Empty;
                            strMask3 += IgnoreDay ? "d" : string.Empty;


                            // Only the single span unit chosen by SplitDateValues is written, for
                            // example "2m". When no unit is set, the span segment is empty.
                            string strSpan3 = string.Empty;
                            switch (_spanUnit)
                            {
                                case "y":
                                    strSpan3 = _spanYear.ToString() + "y";
                                    break;

                                case "m":
                                    strSpan3 = _spanMonth.ToString() + "m";
                                    break;

                                case "d":
                                    strSpan3 = _spanDay.ToString() + "d";
                                    break;
                            }

                            this._value = string.Format(strFormat, strBs3, strOffSet3, strMask3, strSpan3);

                            break;
                        
                        case "4": // Next/Previous second date of Future/Past First date
                            // Base date and mask are taken as parsed strings from the map, while
                            // offsets and span come from the fields.
                            string strBs4 = _advFilterValueMap["bs"];
                            string strOffSet4 = _offSetYear.ToString() + "y" + _offSetMonth.ToString() + "m" + _offSetDay.ToString() + "d";

                            string strMask4 = _advFilterValueMap["msk"];

                            string strSpan4 = string.Empty;
                            switch (_spanUnit)
                            {
                                case "y":
                                    strSpan4 = _spanYear.ToString() + "y";
                                    break;
                                case "m":
                                    strSpan4 = _spanMonth.ToString() + "m";
                                    break;

                                case "d":
                                    strSpan4 = _spanDay.ToString() + "d";
                                    break;
                            }

                            this._value = string.Format(strFormat, strBs4, strOffSet4, strMask4, strSpan4);

                            break;
                        
                        case "5": // Date Range
                            // Offsets are copied from the map. The mask records only the year
                            // flag, and the span is always written in days, for example _spanDay
                            // 10 gives "span:10d".
                            string strBs5 = _month.ToString() + "-" + _day.ToString() + "-" + _year.ToString();
                            string strOffSet5 = _advFilterValueMap["off"];

                            string strMask5;
                            if (this.IgnoreYear)
                                strMask5 = "y";
                            else
                                strMask5 = string.Empty;

                            this._value = string.Format(strFormat, strBs5, strOffSet5, strMask5, _spanDay.ToString()+"d");

                            break;
                    }
                }
            }

            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the text for one date part. When bComboValue is true it gives the full month
        /// name or an ordinal day. Otherwise it gives the short form followed by a joining word: a
        /// space when the next larger part is a specific number, " in " when it is not. A part with
        /// no specific number uses GetPrefix on its offset.
        /// </summary>
        internal string GetDescription(eDate edate, bool bComboValue)
        {
            string strText = string.Empty;
            try
            {
                switch (edate)
                {
                    case eDate.YEAR:
                        if (_year > 0)
                            strText = _year.ToString();
                        else
                            strText = GetPrefix(_offSetYear, " year");
                        
                        break;

                    case eDate.MONTH:
                        if (_month > 0)
                        {
                            // The date is parsed only to get a month name, so the day and current
                            // year are placeholders. Parsing uses the invariant culture, while the
                            // name comes out in the current culture. A month above 12 makes
                            // ParseExact throw, which is logged and returns an empty string.
                            DateTime dt = DateTime.ParseExact("01-" + _month.ToString() + "-" + DateTime.Now.Year, "d-M-yyyy", CultureInfo.InvariantCulture);

                            if (bComboValue)
                            {
                                strText = dt.ToString("MMMM");
                            }

                            else
                            {
                                strText = dt.ToString("MMM");
                                strText += _year > 0 ? " " : " in ";
                            }

                        }

                        else
                        {
                            // For a relative month, " in " is added only when the year is shown.
                            // For a relative day below, it is added only when the month is shown.
                            strText = GetPrefix(_offSetMonth, " month");
                            if(!_ignoreYear)
                                strText += " in ";
                        }

                        break;

                    case eDate.DAY:
                        if (_day > 0)
                        {
                            if (bComboValue)
                            {
                                string strDay = string.Empty;
                                // Ordinal suffixes: 1, 21 and 31 take "st"; 2 and 22 take "nd"; 3
                                // and 23 take "rd"; all others take "th", including 11 to 13.
                                if (_day == 1 || _day == 21 || _day == 31)
                                    strDay = _day.ToString() + "st";
                                else if (_day == 2 || _day == 22)
                                    strDay = _day.ToString() + "nd";
                                else if (_day == 3 || _day == 23)
                                    strDay = _day.ToString() + "rd";
                                else
                                    strDay = _day.ToString() + "th";

                                strText = strDay;
                            }
                            else
                            {
                                strText = _day.ToString();
                                strText += _month > 0 ? " " : " in ";
                            }
                        }

                        else
                        {
                            strText = GetPrefix(_offSetDay, " day");
                            if (!_ignoreMonth)
                                strText += " in ";
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return strText;
        }
        
        /// <summary>
        /// Chooses the text builder for template ids "1" to "5". Any other id returns an empty
        /// string. This method has no try block because each builder catches its own exceptions.
        /// </summary>
        internal string GetTemplateText()
        {
            string strText = string.Empty;
            switch (_tmpltid)
            {
                case "1":// Specific Date
                    strText = GetSpecificDateText();
                    break;

                case "2":// Above/Below Specific Date
                    strText = GetRel2SpecDateText();
                    break;

                case "3":// Next/Previous To Specific Date
                    strText = GetNxtPrv2SpecDateText();
                    break;

                case "4":// Next/Previous second date of Future/Past First date
                    strText = GetFutPast2NxtPrvText();
                    break;

                case "5":// Date Range
                    strText = GenerateDateRangeText();
                    break;
            }

            return strText;
        }
        
        private string GetSpecificDateText()
        {
            string strText = string.Empty;
            try
            {
                SplitDateValues();
                string strDate = GenerateDateText();
                // Uses the operator description already stored in _sqlopDesc; this method does not
                // set it. The result looks like "Col <--is After--><-- 5 Mar 2024-->".
                strText = _colName + " <--" + _sqlopDesc + "--><-- " + strDate + "-->";
            }

            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return strText;
        }

        /// <summary>
        /// Only offsets -1, 0 and 1 produce a word. Any other offset, such as 2, gives an empty
        /// string, so that part of the date text disappears.
        /// </summary>
        private string GetPrefix(int nIndex, string text)
        {
            string strText = string.Empty;

            switch (nIndex)
            {
                case -1:
                    strText = "previous" + text;
                    break;

                case 0:
                    strText = "this" + text;
                    break;

                case 1:
                    strText = "next" + text;
                    break;
            }

            return strText;
        }


        /// <summary>
        /// Merges the pending _specificValue into the offset field nVal. When the current
        /// _offsetUnit matches the new unit, the amount is added to nVal. Otherwise nVal is
        /// replaced by the amount, and _specificValue is cleared in both cases. If _offsetUnit is
        /// empty or unknown, _specificValue is left alone and only the final sign step runs.
        /// Example: unit "d" to "d", nVal 0, amount 3 with LT gives 3, then -3.
        /// </summary>
        private void SetOffSet(ref int nVal, string newSpecificUnit)
        {
            switch (_offsetUnit)
            {
                case "d"://day
                    {
                        if (newSpecificUnit.CompareTo("d") == 0)
                        {
                            nVal = nVal + ((eSQLOP.LT.CompareTo(_eSqlop) == 0 && _specificValue < 0) ? -_specificValue : _specificValue);
                        }
                        else
                            nVal = _specificValue;
                        
                        _specificValue = 0;
                    }
                
                    break;

                case "m":
                    {
                        if (newSpecificUnit.CompareTo("m") == 0)
                        {
                            nVal = nVal + ((eSQLOP.LT.CompareTo(_eSqlop) == 0 && _specificValue < 0) ? -_specificValue : _specificValue);
                        }
                        else
                            nVal = _specificValue;
                    
                        _specificValue = 0;
                    }
                        
                    break;

                case "y":
                    {
                        if (newSpecificUnit.CompareTo("y") == 0)
                        {
                            nVal = nVal + ((eSQLOP.LT.CompareTo(_eSqlop) == 0 && _specificValue < 0) ? -_specificValue : _specificValue);
                        }
                        else
                            nVal = _specificValue;

                        _specificValue = 0;
                    }

                    break;
            }

            // Under LT the result is always made zero or negative, whatever sign the amount had.
            nVal = eSQLOP.LT.CompareTo(_eSqlop) == 0 && nVal > 0 ? -nVal : nVal;
        }
        
        /// <summary>
        /// Parses _value (when it starts with "bs") into the map, then reads the map into the
        /// fields. The mask, span and offset fields change only when their map entry is non-empty;
        /// otherwise they keep earlier values. A template id that is not an integer makes
        /// Convert.ToInt32 throw, so nothing is parsed and only the log records it.
        /// </summary>
        private void SplitDateValues()
        {
            try
            {
                int nTmpID = Convert.ToInt32(_tmpltid);
                string[] split = null;

                if (_value.StartsWith("bs"))
                {
                    // Each "key:value" pair is added when the key is new, and replaces the earlier
                    // value when the key is already in the map, so a later call with a changed
                    // value overwrites it. The inner loop advances i twice per pair; a segment
                    // without ':' makes split[++i] throw, which the catch below logs, leaving the
                    // rest of the fields unparsed.
                    string[] strSplitArr = _value.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string o in strSplitArr)
                    {
                        split = o.Split(new string[] { ":" }, StringSplitOptions.None);
                        for (int i = 0; i < split.Length; i++)
                        {
                            if (!_advFilterValueMap.ContainsKey(split[i]))
                                _advFilterValueMap.Add(split[i], split[++i]);
                            else
                                _advFilterValueMap[split[i]] = split[++i];
                        }
                    }
                }

                // The base date is expected as three parts, month-day-year. Fewer parts make the
                // split[1] or split[2] index throw, and the remaining fields are not parsed.
                string strDate = _advFilterValueMap["bs"];
                if (!string.IsNullOrEmpty(strDate))
                {
                    split = strDate.Split(new string[] { "-" }, StringSplitOptions.None);
                    if (split.Length != 0)
                    {
                        var obj = split[0];
                        _month = Convert.ToInt32(obj);
                        
                        obj = split[1];
                        _day = Convert.ToInt32(obj);
                        
                        obj = split[2];
                        _year = Convert.ToInt32(obj);
                    }
                }

                string strMask = _advFilterValueMap["msk"];
                if (!string.IsNullOrEmpty(strMask))
                {
                    // Each ignore flag is set by whether its letter appears anywhere in the mask,
                    // so "ym" ignores year and month.
                    _ignoreDay = strMask.Contains("d");
                    _ignoreMonth = strMask.Contains("m");
                    _ignoreYear = strMask.Contains("y");
                }

                string strSpan = _advFilterValueMap["span"];
                if (!string.IsNullOrEmpty(strSpan))
                {
                    // For example, span "0y2m0d" gives _spanMonth 2 and unit "m". When more than
                    // one part is nonzero, the unit is the first in day, month, year order.
                    Dictionary<string, int> dictSpan = SplitOffSet(strSpan);
                    
                    _spanDay = dictSpan.ContainsKey("d") ? dictSpan["d"] : 0;
                    
                    _spanMonth = dictSpan.ContainsKey("m") ? dictSpan["m"] : 0;
                    
                    _spanYear = dictSpan.ContainsKey("y") ? dictSpan["y"] : 0;

                    _spanUnit = _spanDay > 0 || _spanDay < 0 ? "d" : string.Empty;

                    _spanUnit = string.IsNullOrEmpty(_spanUnit) && (_spanMonth > 0 || _spanMonth < 0) ? "m" : _spanUnit;

                    _spanUnit = string.IsNullOrEmpty(_spanUnit) && (_spanYear > 0 || _spanYear < 0) ? "y" : _spanUnit;
                }

                // The range end is computed only for a complete positive date. Each nonzero span
                // part is applied to the base date separately, and a later part replaces an
                // earlier result, so year beats month and month beats day. For example, 5-1-2024
                // with "10d" gives 5 Jan to 15 Jan 2024. An impossible date such as 31-2 makes
                // ParseExact throw, and the offsets below stay unparsed.
                if (_day > 0 && _month > 0 && _year > 0)
                {
                    DateTime dtSpecific = DateTime.ParseExact(_day.ToString() + "-" + _month.ToString() + "-" + _year.ToString(), "d-M-yyyy", CultureInfo.InvariantCulture);
                    
                    _dateFrom = dtSpecific;
                    DateTime dtTo = dtSpecific;

                    if (_spanDay > 0 || _spanDay < 0)
                        dtTo = dtSpecific.AddDays(_spanDay);

                    if (_spanMonth > 0 || _spanMonth < 0)
                        dtTo = dtSpecific.AddMonths(_spanMonth);

                    if (_spanYear > 0 || _spanYear < 0)
                        dtTo = dtSpecific.AddYears(_spanYear);

                    _dateTo = dtTo;
                }

                string strSplitedVal = _advFilterValueMap["off"];
                if (!string.IsNullOrEmpty(strSplitedVal))
                {
                    // Offsets follow the same rules as the span: for example, "0y0m-3d" gives
                    // _offSetDay -3 and unit "d".
                    Dictionary<string, int> dictSpan = SplitOffSet(strSplitedVal);
                    
                    _offSetDay = dictSpan.ContainsKey("d") ? dictSpan["d"] : 0;
                    
                    _offSetMonth = dictSpan.ContainsKey("m") ? dictSpan["m"] : 0;
                    
                    _offSetYear = dictSpan.ContainsKey("y") ? dictSpan["y"] : 0;

                    _offsetUnit = _offSetDay > 0 || _offSetDay < 0 ? "d" : string.Empty;

                    _offsetUnit = string.IsNullOrEmpty(_offsetUnit) && (_offSetMonth > 0 || _offSetMonth < 0) ? "m" : _offsetUnit;

                    _offsetUnit = string.IsNullOrEmpty(_offsetUnit) && (_offSetYear > 0 || _offSetYear < 0) ? "y" : _offsetUnit;
                }
            }

            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        
        /// <summary>
        /// Reads letter-tagged numbers. Digits and punctuation, including a '-' sign, collect until
        /// a letter, which becomes the key. For example, "1y-2m0d" gives y 1, m -2 and d 0. A
        /// letter with no digits before it maps to 0. Digits after the last letter are dropped. A
        /// repeated letter makes Add throw, and the entries gathered so far are returned.
        /// </summary>
        private Dictionary<string, int> SplitOffSet(string input)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            try
            {
                string strVal = string.Empty;
                for (int i = 0; i < input.Length; i++)
                {
                    if (char.IsNumber(input[i]) || char.IsPunctuation(input[i]))
                        strVal += input[i].ToString();

                    if (char.IsLetter(input[i]))
                    {
                        var nKey = input[i].ToString(); 
                        var nValue = string.IsNullOrEmpty(strVal) ? 0 : Convert.ToInt32(strVal);
                        result.Add(nKey,nValue);
                        strVal = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }

            return result;
        }

        /// <summary>
        /// Chooses the offset field for the new unit and merges _specificValue into it. The unit is
        /// recorded only afterwards, because the private overload compares against the old
        /// _offsetUnit to choose between adding and replacing. An unknown unit changes nothing.
        /// </summary>
        internal void SetOffSet(string newSpecificUnit)
        {
            switch (newSpecificUnit)
            {
                case "d":
                    SetOffSet(ref _offSetDay, newSpecificUnit);
                    _offsetUnit = "d";
                    break;
                case "m":
                    SetOffSet(ref _offSetMonth, newSpecificUnit);
                    _offsetUnit = "m";
                    break;
                case "y":
                    SetOffSet(ref _offSetYear, newSpecificUnit);
                    _offsetUnit = "y";
                    break;
            }
        }
        #endregion
    }
}
