/*
 * Holds one date filter condition and converts it between a packed string, separate date fields
 * and readable text. The packed form, 'bs:M-D-Y;off:{y}y{m}m{d}d;msk:{letters};span:{n}{unit};',
 * lives in _value. SplitDateValues unpacks it into the day, month, year, offset, span and ignore
 * fields, and GenerateFilterValue writes those fields back into _value. GetTemplateText picks one
 * of five text builders by template id, and each builder unpacks first, so its text follows the
 * packed value. Some builders and SetOffSet also change shared fields, so the order of calls
 * decides what later calls see.
 */
using Tortaza.SmartOffice.Client.SmartExportPro.Constants;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    internal class FilterData
    {
        #region CLASS MEMBER VARIABLES & PROPERTIES

        private EnumInfo.eColumnType _eColType;
        private EnumInfo.eSQLOP _eSqlop;
        private bool _ignoreDay;
        private bool _ignoreMonth;
        private bool _ignoreYear;
        private bool _isHaving;
        private bool _UIVisible;
        /// <summary>
        /// _day, _month and _year hold the base date; 0 means the part is not given, and
        /// GenerateDateText then describes that part through its offset instead.
        /// </summary>
        private int _day;
        private int _month;
        private int _year;
        /// <summary>
        /// Signed offsets per unit, unpacked from the 'off' part; GetPrefix names only -1, 0 and 1,
        /// while GetFutPast2NxtPrvText and GetRel2SpecDateText print any size.
        /// </summary>
        private int _offSetDay;
        private int _offSetMonth;
        private int _offSetYear;
        /// <summary>
        /// Span counts per unit from the 'span' part; only the one named by _spanUnit is used when
        /// template 3 or 4 is packed.
        /// </summary>
        private int _spanDay;
        private int _spanMonth;
        private int _spanYear;
        /// <summary>
        /// Single relative amount that GetRel2SpecDateText takes out of the offsets and SetOffSet
        /// folds back into them.
        /// </summary>
        private int _specificValue;

        /// <summary>
        /// Filled by SplitDateValues from the packed value. Each key read is overwritten, so a
        /// later call with a changed value takes the new entries.
        /// </summary>
        private Dictionary<string, string> _advFilterValueMap = new Dictionary<string, string>();
        /// <summary>
        /// Both start at construction time and change only when SplitDateValues finds day, month
        /// and year all above 0, so the range text for a partly given base date shows construction
        /// time.
        /// </summary>
        private DateTime _dateFrom = DateTime.Now;
        private DateTime _dateTo = DateTime.Now;
        private string _ColType = string.Empty;
        private string _colName = string.Empty;
        private string _lookupId = string.Empty;
        /// <summary>
        /// _spanUnit and _offsetUnit hold 'd', 'm', 'y' or empty and pick which span or offset
        /// field the text and packing code read.
        /// </summary>
        private string _spanUnit = string.Empty;
        private string _offsetUnit = string.Empty;
        /// <summary>
        /// Set to 'lt', 'gt' or 'eq' by GetRel2SpecDateText from the sign of the moved offset.
        /// </summary>
        private string _sqlop = string.Empty;
        private string _sqlopDesc = string.Empty;
        private string _stat = string.Empty;
        private string _tablename = string.Empty;
        /// <summary>
        /// Template id '1' to '5' selects both the text builder and the packing layout; other ids
        /// give empty text and leave _value alone.
        /// </summary>
        private string _tmpltid = string.Empty;
        private string _uiValue = string.Empty;
        /// <summary>
        /// Packed filter string; only a value starting with 'bs' is unpacked or repacked.
        /// </summary>
        private string _value = string.Empty;
        private string _value1 = string.Empty;
        private string _value2 = string.Empty;
        private string _customizable = string.Empty;

        internal EnumInfo.eColumnType eColumnType
        {
            get { return _eColType; }
            set { _eColType = value; }
        }

        internal EnumInfo.eSQLOP eSQLOP
        {
            get { return _eSqlop; }
            set { _eSqlop = value; }
        }

        internal bool IgnoreDay
        {
            get { return _ignoreDay; }
            set { _ignoreDay = value; }
        }

        internal bool IgnoreMonth
        {
            get { return _ignoreMonth; }
            set { _ignoreMonth = value; }
        }

        internal bool IgnoreYear
        {
            get { return _ignoreYear; }
            set { _ignoreYear = value; }
        }

        internal bool IsHaving
        {
            get { return _isHaving; }
            set { _isHaving = value; }
        }

        internal bool IsUIVisible
        {
            get { return _UIVisible; }
            set { _UIVisible = value; }
        }

        internal int Day
        {
            get { return _day; }
            set { _day = value; }
        }

        internal int Month
        {
            get { return _month; }
            set { _month = value; }
        }

        internal int Year
        {
            get { return _year; }
            set { _year = value; }
        }

        internal int OffSetDay
        {
            get { return _offSetDay; }
            set { _offSetDay = value; }
        }

        internal int OffSetMonth
        {
            get { return _offSetMonth; }
            set { _offSetMonth = value; }
        }

        internal int OffSetYear
        {
            get { return _offSetYear; }
            set { _offSetYear = value; }
        }

        internal int SpanDay
        {
            get { return _spanDay; }
            set { _spanDay = value; }
        }

        internal int SpanMonth
        {
            get { return _spanMonth; }
            set { _spanMonth = value; }
        }

        internal int SpanYear
        {
            get { return _spanYear; }
            set { _spanYear = value; }
        }

        internal int SpecificValue
        {
            get { return _specificValue; }
            set { _specificValue = value; }
        }

        internal DateTime DateFrom
        {
            get { return _dateFrom; }
            set { _dateFrom = value; }
        }

        internal DateTime DateTo
        {
            get { return _dateTo; }
            set { _dateTo = value; }
        }

        internal string ColumnType
        {
            get { return _ColType; }
            set { _ColType = value; }
        }

        internal string ColName
        {
            get { return _colName; }
            set { _colName = value; }
        }

        internal string LookupID
        {
            get { return _lookupId; }
            set { _lookupId = value; }
        }

        internal string OffSetUnit
        {
            get { return _offsetUnit; }
            set { _offsetUnit = value; }
        }

        internal string SpanUnit
        {
            get { return _spanUnit; }
            set { _spanUnit = value; }
        }

        internal string SQLOP
        {
            get { return _sqlop; }
            set { _sqlop = value; }
        }

        internal string SQLOPDESC
        {
            get { return _sqlopDesc; }
            set { _sqlopDesc = value; }
        }

        internal string Stat
        {
            get { return _stat; }
            set { _stat = value; }
        }

        internal string TableName
        {
            get { return _tablename; }
            set { _tablename = value; }
        }

        internal string TemplateID
        {
            get { return _tmpltid; }
            set { _tmpltid = value; }
        }

        internal string UIValue
        {
            get { return _uiValue; }
            set { _uiValue = value; }
        }

        internal string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        internal string Value1
        {
            get { return _value1; }
            set { _value1 = value; }
        }

        internal string Value2
        {
            get { return _value2; }
            set { _value2 = value; }
        }

        internal string Customizable
        {
            get { return _customizable; }
            set { _customizable = value; }
        }

        #endregion

        #region PRIVATE FUNCTIONS

        /// <summary>
        /// Builds the phrase for the base date and offsets: fixed words for the three plain
        /// relative days, otherwise one part per non-ignored unit from GetDescription in day,
        /// month, year order, then a note naming the ignored units.
        /// </summary>
        private string GenerateDateText()
        {
            string strText = string.Empty;

            try
            {
                string strDescription = string.Empty;
                // Any base part above 0 rules out 'today', 'yesterday' and 'tomorrow' even when
                // the offsets match them.
                bool bSpecified = _day > 0 || _month > 0 || _year > 0;

                if (_offSetDay == 0 && _offSetMonth == 0 && _offSetYear == 0
                    && !bSpecified)
                {
                    strDescription = "today";
                }
                else if (_offSetDay == -1 && _offSetMonth == 0
                         && _offSetYear == 0 && !bSpecified)
                {
                    strDescription = "yesterday";
                }
                else if (_offSetDay == 1 && _offSetMonth == 0 && _offSetYear == 0
                         && !bSpecified)
                {
                    strDescription = "tomorrow";
                }
                else
                {
                    // Example: no base parts, month offset -1, other offsets 0 and nothing ignored
                    // gives 'this day in ' + 'previous month in ' + 'this year', that is 'this day
                    // in previous month in this year'.
                    StringBuilder sbDesc = new StringBuilder();

                    if (!_ignoreDay)
                    {
                        sbDesc.Append(GetDescription(EnumInfo.eDate.DAY, false));
                    }

                    if (!_ignoreMonth)
                    {
                        sbDesc.Append(GetDescription(EnumInfo.eDate.MONTH, false));
                    }

                    if (!_ignoreYear)
                    {
                        sbDesc.Append(GetDescription(EnumInfo.eDate.YEAR, false));
                    }

                    strDescription = sbDesc.ToString();
                }

                // The note lists year, month, day in that order with a comma after year and month,
                // so ignoring only the year gives '(Ignore year,)' and ignoring all three gives
                // '(Ignore year,month,day)'.
                if (_ignoreDay || _ignoreMonth || _ignoreYear)
                {
                    StringBuilder sbIgnore = new StringBuilder();
                    sbIgnore.Append("(Ignore ");

                    if (_ignoreYear)
                    {
                        sbIgnore.Append("year,");
                    }

                    if (_ignoreMonth)
                    {
                        sbIgnore.Append("month,");
                    }

                    if (_ignoreDay)
                    {
                        sbIgnore.Append("day");
                    }

                    sbIgnore.Append(")");
                    strDescription += sbIgnore.ToString();
                }

                strText = strDescription;
            }
            catch (Exception Ex)
            {
                // Exceptions are logged and not rethrown, so callers get an empty string.
                Util.LogException(Ex);
            }

            return strText;
        }

        /// <summary>
        /// Builds the template 5 text 'Col &lt;--From a To b--&gt;' from the start and end dates
        /// SplitDateValues derives, followed inside the arrows by the same ignore note
        /// GenerateDateText adds.
        /// </summary>
        private string GenerateDateRangeText()
        {
            string strText = string.Empty;

            try
            {
                string strDescription = string.Empty;
                SplitDateValues();
                // With the year ignored both dates drop it; month names follow the current culture
                // because no culture is passed to ToString.
                string strDateFormat = _ignoreYear ? "d MMM" : "d MMM yyyy";
                strDescription = "From " + _dateFrom.ToString(strDateFormat)
                                 + " To " + _dateTo.ToString(strDateFormat);

                if (_ignoreDay || _ignoreMonth || _ignoreYear)
                {
                    StringBuilder sbIgnore = new StringBuilder();
                    sbIgnore.Append("(Ignore ");

                    if (_ignoreYear)
                    {
                        sbIgnore.Append("year,");
                    }

                    if (_ignoreMonth)
                    {
                        sbIgnore.Append("month,");
                    }

                    if (_ignoreDay)
                    {
                        sbIgnore.Append("day");
                    }

                    sbIgnore.Append(")");
                    strDescription += sbIgnore.ToString();
                }

                strText = _colName + " <--" + strDescription + "-->";
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }

            return strText;
        }

        /// <summary>
        /// Rewrites _value from the current fields in the layout of the template id. A _value not
        /// starting with 'bs' or an unknown id leaves it unchanged. Parts copied from
        /// _advFilterValueMap need an earlier SplitDateValues; a missing key throws, is logged and
        /// leaves _value as it was.
        /// </summary>
        internal void GenerateFilterValue()
        {
            try
            {
                // Each part ends in ';' so SplitDateValues can split it again; the offset always
                // lists year, month and day even when 0, e.g. '0y-1m0d'.
                string FORMAT = "bs:{0};off:{1};msk:{2};span:{3};";

                if (_value.StartsWith("bs"))
                {
                    switch (_tmpltid)
                    {
                        // Template 1 takes base, offset and mask from the fields and keeps the
                        // span text already packed.
                        case "1":
                            string d1 = _month.ToString() + "-" + _day.ToString()
                                        + "-" + _year.ToString();
                            string o1 = _offSetYear.ToString() + "y"
                                        + _offSetMonth.ToString() + "m"
                                        + _offSetDay.ToString() + "d";
                            string m1 = (IgnoreYear ? "y" : string.Empty)
                                        + (IgnoreMonth ? "m" : string.Empty)
                                        + (IgnoreDay ? "d" : string.Empty);
                            string s1 = _advFilterValueMap["span"];
                            _value = string.Format(FORMAT, d1, o1, m1, s1);
                            break;

                        // Template 2 first adds _specificValue to the offset of the current unit,
                        // e.g. unit 'd', day offset 0 and _specificValue 5 pack as '0y0m5d'; an
                        // empty unit adds nothing. After SetOffSet has run, _specificValue is 0
                        // and nothing is added.
                        case "2":
                            switch (_offsetUnit)
                            {
                                case "d":
                                    _offSetDay += _specificValue;
                                    break;

                                case "m":
                                    _offSetMonth += _specificValue;
                                    break;

                                case "y":
                                    _offSetYear += _specificValue;
                                    break;
                            }

                            string d2 = _month.ToString() + "-" + _day.ToString()
                                        + "-" + _year.ToString();
                            string o2 = _offSetYear.ToString() + "y"
                                        + _offSetMonth.ToString() + "m"
                                        + _offSetDay.ToString() + "d";
                            string m2 = (IgnoreYear ? "y" : string.Empty)
                                        + (IgnoreMonth ? "m" : string.Empty)
                                        + (IgnoreDay ? "d" : string.Empty);
                            string s2 = _advFilterValueMap["span"];
                            _value = string.Format(FORMAT, d2, o2, m2, s2);
                            // Offsets are cleared after packing, so the fields differ from what
                            // _value holds until the next SplitDateValues; _specificValue is kept.
                            _offSetDay = 0;
                            _offSetMonth = 0;
                            _offSetYear = 0;
                            break;

                        // Template 3 packs the span only for the unit in _spanUnit; the other span
                        // fields are dropped and an empty unit packs an empty span.
                        case "3":
                            string d3 = _month.ToString() + "-" + _day.ToString()
                                        + "-" + _year.ToString();
                            string o3 = _offSetYear.ToString() + "y"
                                        + _offSetMonth.ToString() + "m"
                                        + _offSetDay.ToString() + "d";
                            string m3 = (IgnoreYear ? "y" : string.Empty)
                                        + (IgnoreMonth ? "m" : string.Empty)
                                        + (IgnoreDay ? "d" : string.Empty);
                            string s3 = string.Empty;

                            switch (_spanUnit)
                            {
                                case "y":
                                    s3 = _spanYear.ToString() + "y";
                                    break;

                                case "m":
                                    s3 = _spanMonth.ToString() + "m";
                                    break;

                                case "d":
                                    s3 = _spanDay.ToString() + "d";
                                    break;
                            }

                            _value = string.Format(FORMAT, d3, o3, m3, s3);
                            break;

                        // Template 4 keeps the packed base and mask text as they are and rebuilds
                        // only offset and span from the fields.
                        case "4":
                            string d4 = _advFilterValueMap["bs"];
                            string o4 = _offSetYear.ToString() + "y"
                                        + _offSetMonth.ToString() + "m"
                                        + _offSetDay.ToString() + "d";
                            string m4 = _advFilterValueMap["msk"];
                            string s4 = string.Empty;

                            switch (_spanUnit)
                            {
                                case "y":
                                    s4 = _spanYear.ToString() + "y";
                                    break;

                                case "m":
                                    s4 = _spanMonth.ToString() + "m";
                                    break;

                                case "d":
                                    s4 = _spanDay.ToString() + "d";
                                    break;
                            }

                            _value = string.Format(FORMAT, d4, o4, m4, s4);
                            break;

                        // Template 5 keeps the packed offset, writes the mask as 'y' or empty, and
                        // always packs the span in days.
                        case "5":
                            string d5 = _month.ToString() + "-" + _day.ToString()
                                        + "-" + _year.ToString();
                            string o5 = _advFilterValueMap["off"];
                            string m5 = IgnoreYear ? "y" : string.Empty;
                            string s5 = _spanDay.ToString() + "d";
                            _value = string.Format(FORMAT, d5, o5, m5, s5);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the text for one date part: the number or month name when that base part is
        /// above 0, otherwise the offset prefix. bComboValue selects a short form with no joining
        /// word, a full month name or an ordinal day. The other form ends in ' in ' or ' ' so
        /// GenerateDateText can join the parts directly.
        /// </summary>
        internal string GetDescription(EnumInfo.eDate edate, bool bComboValue)
        {
            string strDescription = string.Empty;

            try
            {
                switch (edate)
                {
                    case EnumInfo.eDate.YEAR:
                        if (_year > 0)
                        {
                            strDescription = _year.ToString();
                        }
                        else
                        {
                            strDescription = GetPrefix(_offSetYear, " year");
                        }

                        break;

                    case EnumInfo.eDate.MONTH:
                        if (_month > 0)
                        {
                            // The month is parsed as the first of that month in the current year
                            // only to get its name; a month above 12 makes ParseExact throw, which
                            // is logged and yields an empty string.
                            DateTime DDMMMyyyy = DateTime.ParseExact("01-" + _month + "-"
                                                 + DateTime.Now.Year, "d-M-yyyy",
                                                 CultureInfo.InvariantCulture);

                            if (bComboValue)
                            {
                                strDescription = DDMMMyyyy.ToString("MMMM");
                            }
                            else
                            {
                                strDescription = DDMMMyyyy.ToString("MMM");
                                // A space joins the month to a numeric year, while ' in ' joins it
                                // to a relative year phrase such as 'this year'.
                                strDescription += (_year > 0) ? " " : " in ";
                            }
                        }
                        else
                        {
                            strDescription = GetPrefix(_offSetMonth, " month");

                            // When the year is ignored no year part follows, so no ' in ' is
                            // added.
                            if (!_ignoreYear)
                            {
                                strDescription += " in ";
                            }
                        }

                        break;

                    case EnumInfo.eDate.DAY:
                        if (_day > 0)
                        {
                            if (bComboValue)
                            {
                                string desc = string.Empty;

                                // 1, 21 and 31 take 'st', 2 and 22 take 'nd', and all other days
                                // take 'th'.
                                if (_day == 1 || _day == 21 || _day == 31)
                                {
                                    desc = _day + "st";
                                }
                                else if (_day == 2 || _day == 22)
                                {
                                    desc = _day + "nd";
                                }
                                else
                                {
                                    desc = _day + "th";
                                }

                                strDescription = desc;
                            }
                            else
                            {
                                strDescription = _day.ToString();
                                strDescription += (_month > 0) ? " " : " in ";
                            }
                        }
                        else
                        {
                            strDescription = GetPrefix(_offSetDay, " day");

                            // As with the month, ' in ' is added only when a month part follows.
                            if (!_ignoreMonth)
                            {
                                strDescription += " in ";
                            }
                        }

                        break;
                }
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }

            return strDescription;
        }

        /// <summary>
        /// Builds the template 4 text: the offset in the current offset unit as a past or future
        /// amount and the span in its unit as a previous or next amount. Example: offset '0y-2m0d'
        /// and span '3m' give 'Col in &lt;--past 2 months--&gt; from &lt;--next 3 months--&gt;'.
        /// </summary>
        private string GetFutPast2NxtPrvText()
        {
            string strText = string.Empty;

            try
            {
                string FORMAT = "{0} in <--{1}--> from <--{2}-->";
                SplitDateValues();
                string strPast = string.Empty;

                switch (_offsetUnit)
                {
                    case "y":
                        strPast = _offSetYear + " years";
                        break;

                    case "m":
                        strPast = _offSetMonth + " months";
                        break;

                    case "d":
                        strPast = _offSetDay + " days";
                        break;
                }

                // The sign is read from the text, so a negative count loses its '-' and becomes
                // 'past'; with no offset unit the phrase is just 'future '.
                if (strPast.Contains("-"))
                {
                    strPast = "past " + strPast.Replace("-", "");
                }
                else
                {
                    strPast = "future " + strPast;
                }

                string strNext = string.Empty;

                switch (_spanUnit)
                {
                    case "y":
                        strNext = _spanYear + " years";
                        break;

                    case "m":
                        strNext = _spanMonth + " months";
                        break;

                    case "d":
                        strNext = _spanDay + " days";
                        break;
                }

                // The span sign works the same way, giving 'previous' for negative counts and
                // 'next' for the rest, including an empty span unit.
                if (strNext.Contains("-"))
                {
                    strNext = "previous " + strNext.Replace("-", "");
                }
                else
                {
                    strNext = "next " + strNext;
                }

                strText = string.Format(FORMAT, _colName, strPast, strNext);
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }

            return strText;
        }

        /// <summary>
        /// Builds the template 3 text: the span as a next or previous amount, anchored on the date
        /// phrase, e.g. span '7d' with no base or offset gives 'Col in &lt;--next 7 days--&gt; from
        /// &lt;--today--&gt;'.
        /// </summary>
        private string GetNxtPrv2SpecDateText()
        {
            string strText = string.Empty;

            try
            {
                string FORMAT = "{0} in <--{1}--> from <--{2}-->";
                SplitDateValues();
                string strDesc = GenerateDateText();
                string strValue = string.Empty;

                switch (_spanUnit)
                {
                    case "y":
                        strValue = _spanYear + " years";
                        break;

                    case "m":
                        strValue = _spanMonth + " months";
                        break;

                    case "d":
                        strValue = _spanDay + " days";
                        break;
                }

                if (strValue.Contains("-"))
                {
                    strValue = "previous " + strValue.Replace("-", "");
                }
                else
                {
                    strValue = "next " + strValue;
                }

                strText = string.Format(FORMAT, _colName, strValue, strDesc);
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }

            return strText;
        }

        /// <summary>
        /// Dispatches on the template id to one text builder; ids outside '1' to '5' give an empty
        /// string. The template 2 builder also changes operator, offset and _specificValue fields.
        /// </summary>
        internal string GetTemplateText()
        {
            string strText = string.Empty;

            switch (_tmpltid)
            {
                case "1":
                    strText = GetSpecificDateText();
                    break;

                case "2":
                    strText = GetRel2SpecDateText();
                    break;

                case "3":
                    strText = GetNxtPrv2SpecDateText();
                    break;

                case "4":
                    strText = GetFutPast2NxtPrvText();
                    break;

                case "5":
                    strText = GenerateDateRangeText();
                    break;
            }

            return strText;
        }

        /// <summary>
        /// Builds the template 1 text from the column, the stored operator description and the date
        /// phrase, e.g. 'Col &lt;--desc--&gt;&lt;-- today--&gt;'.
        /// </summary>
        private string GetSpecificDateText()
        {
            string strText = string.Empty;

            try
            {
                SplitDateValues();
                string strDesc = GenerateDateText();
                strText = _colName + " <--" + _sqlopDesc + "--><-- " + strDesc + "-->";
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }

            return strText;
        }

        /// <summary>
        /// Maps an offset of -1, 0 or 1 to 'previous', 'this' or 'next' before the unit text; any
        /// other offset yields an empty string.
        /// </summary>
        private string GetPrefix(int nIndex, string text)
        {
            string strPrefix = string.Empty;

            switch (nIndex)
            {
                case -1:
                    strPrefix = "previous" + text;
                    break;

                case 0:
                    strPrefix = "this" + text;
                    break;

                case 1:
                    strPrefix = "next" + text;
                    break;
            }

            return strPrefix;
        }

        /// <summary>
        /// Builds the template 2 text. It moves the first non-zero offset, checked year, then
        /// month, then day, into _specificValue and _offsetUnit and zeroes it, so the date phrase
        /// describes the rest alone; the sign of that amount then sets the operator.
        /// </summary>
        private string GetRel2SpecDateText()
        {
            string strText = "";

            try
            {
                string FORMAT = "{0} <--{1}--> <--{2}--> <--{3}-->"; //COL NAME,GT,IS AFTER,31 DAYS-->
                SplitDateValues();
                string unit = string.Empty;
                // Only one offset moves: with a non-zero year offset, month and day offsets stay
                // and still show in the date phrase. With all offsets 0 nothing moves and
                // _specificValue keeps whatever it held.
                int nTemp = _offSetYear;

                if (nTemp > 0 || nTemp < 0)
                {
                    _specificValue = nTemp;
                    _offsetUnit = "y";
                    _offSetYear = 0;
                    unit = " years";
                }
                else
                {
                    nTemp = _offSetMonth;

                    if (nTemp > 0 || nTemp < 0)
                    {
                        _specificValue = nTemp;
                        _offsetUnit = "m";
                        _offSetMonth = 0;
                        unit = " months";
                    }
                    else
                    {
                        nTemp = _offSetDay;

                        if (nTemp > 0 || nTemp < 0)
                        {
                            _specificValue = nTemp;
                            _offsetUnit = "d";
                            _offSetDay = 0;
                            unit = " days";
                        }
                    }
                }

                string desc = GenerateDateText();
                string value = string.Empty;

                // Example: offset '0y0m-31d' gives _specificValue -31, which becomes 'lt', 'is
                // Before' and a stored 31, so with no base set the text reads 'Col <--31 days-->
                // <--is Before--> <--today-->'. The stored amount is made positive; SetOffSet
                // negates it again when _eSqlop is LT.
                if (_specificValue < 0)
                {
                    _sqlop = "lt";
                    _sqlopDesc = "is Before";
                    _specificValue = -_specificValue;
                    value = _specificValue.ToString() + unit;
                }
                else if (_specificValue > 0)
                {
                    _sqlop = "gt";
                    _sqlopDesc = "is After";
                    value = _specificValue.ToString() + unit;
                }
                else
                {
                    // A zero amount, with no offset found and no earlier value, gives 'eq' and the
                    // fixed text 'no of days'.
                    _sqlop = "eq";
                    _sqlopDesc = "relative to";
                    value = "no of days";
                }

                _eSqlop = Util.GetSQLOP(_sqlop);
                strText = string.Format(FORMAT, _colName, value, _sqlopDesc, desc);
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }

            return strText;
        }

        /// <summary>
        /// Folds _specificValue into nVal, the offset field of newSpecificUnit. When _offsetUnit
        /// already equals that unit the amount is added, a negative amount under LT counting by its
        /// absolute value; when the unit differs the amount replaces nVal. _specificValue is then
        /// cleared. If _offsetUnit is empty or unknown, only the sign rule below applies and
        /// _specificValue stays.
        /// </summary>
        private void SetOffSet(ref int nVal, string newSpecificUnit)
        {
            switch (_offsetUnit)
            {
                case "d":
                    if (newSpecificUnit.CompareTo("d") == 0)
                    {
                        nVal = nVal + ((_eSqlop.CompareTo(EnumInfo.eSQLOP.LT) == 0 && _specificValue < 0) ? -_specificValue : _specificValue);
                    }
                    else
                    {
                        nVal = _specificValue;
                    }

                    _specificValue = 0;
                    break;

                case "m":
                    if (newSpecificUnit.CompareTo("m") == 0)
                    {
                        nVal = nVal + ((_eSqlop.CompareTo(EnumInfo.eSQLOP.LT) == 0 && _specificValue < 0) ? -_specificValue : _specificValue);
                    }
                    else
                    {
                        nVal = _specificValue;
                    }

                    _specificValue = 0;
                    break;

                case "y":
                    if (newSpecificUnit.CompareTo("y") == 0)
                    {
                        nVal = nVal + ((_eSqlop.CompareTo(EnumInfo.eSQLOP.LT) == 0 && _specificValue < 0) ? -_specificValue : _specificValue);
                    }
                    else
                    {
                        nVal = _specificValue;
                    }

                    _specificValue = 0;
                    break;
            }

            // Under LT any positive result is negated, so 'before' is stored as a negative offset.
            // Example: unit 'd' unchanged, nVal 0, _specificValue 31 and LT give 0 + 31 = 31, then
            // -31.
            nVal = (_eSqlop.CompareTo(EnumInfo.eSQLOP.LT) == 0) && nVal > 0 ? -nVal : nVal;
        }

        /// <summary>
        /// Unpacks _value into _advFilterValueMap and then into the fields. Each part is applied
        /// only when its entry holds non-empty text, so fields keep earlier values for empty parts;
        /// map entries from earlier calls stay for keys the current value lacks.
        /// </summary>
        private void SplitDateValues()
        {
            try
            {
                // A non-numeric template id throws here, so nothing is unpacked and the exception
                // is logged.
                int nTmpltId = Convert.ToInt32(_tmpltid);

                if (_value.StartsWith("bs"))
                {
                    string[] values = _value.Split(new string[] { ";" },
                        System.StringSplitOptions.RemoveEmptyEntries);

                    // Segments are read as key:value pairs taken two at a time, e.g. 'off:0y-1m0d'
                    // stores '0y-1m0d' under 'off'; a segment without ':' throws on the missing
                    // index, which is logged and stops the unpack part way.
                    foreach (string val in values)
                    {
                        string[] tempVal = val.Split(new string[] { ":" },
                            System.StringSplitOptions.None);

                        for (int indx = 0; indx < tempVal.Length; indx++)
                        {
                            _advFilterValueMap[tempVal[indx]] = tempVal[++indx];
                        }
                    }
                }

                //Base Values
                string strBaseValues = _advFilterValueMap["bs"];

                // The lookup above throws when 'bs' was never stored, ending the unpack; an empty
                // base leaves day, month and year unchanged.
                if (!string.IsNullOrEmpty(strBaseValues))
                {
                    string[] baseVal = strBaseValues.Split(new string[] { "-" },
                        System.StringSplitOptions.None);

                    if (baseVal.Length > 0)
                    {
                        // The base is M-D-Y, e.g. '12-0-0' sets month 12 and leaves day and year
                        // at 0, meaning not given; fewer than three parts throw on the missing
                        // index.
                        string strTemp = baseVal[0];
                        _month = Convert.ToInt32(strTemp);
                        strTemp = baseVal[1];
                        _day = Convert.ToInt32(strTemp);
                        strTemp = baseVal[2];
                        _year = Convert.ToInt32(strTemp);
                    }
                }

                //Base Values Mask
                string strBaseValuesMask = _advFilterValueMap["msk"];

                // Each letter sets its ignore flag, so 'ym' ignores year and month and clears the
                // day flag; an empty mask leaves all three flags unchanged.
                if (!string.IsNullOrEmpty(strBaseValuesMask))
                {
                    _ignoreDay = strBaseValuesMask.Contains("d");
                    _ignoreMonth = strBaseValuesMask.Contains("m");
                    _ignoreYear = strBaseValuesMask.Contains("y");
                }

                //Span Values
                string strSpan = _advFilterValueMap["span"];

                if (!string.IsNullOrEmpty(strSpan))
                {
                    Dictionary<string, int> dicSpan = SplitOffSet(strSpan);
                    _spanDay = dicSpan.ContainsKey("d") ? dicSpan["d"] : 0;
                    _spanMonth = dicSpan.ContainsKey("m") ? dicSpan["m"] : 0;
                    _spanYear = dicSpan.ContainsKey("y") ? dicSpan["y"] : 0;
                    // The span unit is the first non-zero of day, month and year, e.g. '3m' gives
                    // 'm'; all zeros give an empty unit.
                    _spanUnit = (_spanDay > 0 || _spanDay < 0) ? "d" : string.Empty;
                    _spanUnit = string.IsNullOrEmpty(_spanUnit) &&
                                (_spanMonth > 0 || _spanMonth < 0) ? "m" : _spanUnit;
                    _spanUnit = string.IsNullOrEmpty(_spanUnit) &&
                                (_spanYear > 0 || _spanYear < 0) ? "y" : _spanUnit;
                }

                //From date
                if (_day > 0 && _month > 0 && _year > 0)
                {
                    // The range is set only for a fully given base date. Each span part is added
                    // to the start date rather than chained, so the last non-zero one checked
                    // (year over month over day) alone sets the end, e.g. span '2m5d' gives start
                    // plus 2 months.
                    DateTime d1 = DateTime.ParseExact(_day + "-" + _month + "-" + _year,
                        "d-M-yyyy", CultureInfo.InvariantCulture);

                    _dateFrom = d1;
                    DateTime d2 = d1;

                    if (_spanDay > 0 || _spanDay < 0)
                    {
                        d2 = d1.AddDays(_spanDay);
                    }

                    if (_spanMonth > 0 || _spanMonth < 0)
                    {
                        d2 = d1.AddMonths(_spanMonth);
                    }

                    if (_spanYear > 0 || _spanYear < 0)
                    {
                        d2 = d1.AddYears(_spanYear);
                    }

                    _dateTo = d2;
                }

                //Offset values
                string strOff = _advFilterValueMap["off"];

                if (!string.IsNullOrEmpty(strOff))
                {
                    Dictionary<string, int> dicOffSet = SplitOffSet(strOff);
                    _offSetDay = dicOffSet.ContainsKey("d") ? dicOffSet["d"] : 0;
                    _offSetMonth = dicOffSet.ContainsKey("m") ? dicOffSet["m"] : 0;
                    _offSetYear = dicOffSet.ContainsKey("y") ? dicOffSet["y"] : 0;
                    // As for the span, the offset unit prefers day, then month, then year, the
                    // reverse of the order GetRel2SpecDateText uses.
                    _offsetUnit = (_offSetDay > 0 || _offSetDay < 0) ? "d" : string.Empty;
                    _offsetUnit = string.IsNullOrEmpty(_offsetUnit) &&
                                  (_offSetMonth > 0 || _offSetMonth < 0) ? "m" : _offsetUnit;
                    _offsetUnit = string.IsNullOrEmpty(_offsetUnit) &&
                                  (_offSetYear > 0 || _offSetYear < 0) ? "y" : _offsetUnit;
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Parses text like '0y-1m0d' into unit letters and signed counts: digits and punctuation
        /// collect into a number that each letter closes, giving y 0, m -1, d 0. A letter with no
        /// digits before it maps to 0 and digits after the last letter are dropped. A repeated
        /// letter, or punctuation that does not parse as an integer, throws, and the pairs read so
        /// far are returned.
        /// </summary>
        private Dictionary<string, int> SplitOffSet(string input)
        {
            Dictionary<string, int> dicOffset = new Dictionary<string, int>();

            try
            {
                string digitSerie = string.Empty;

                for (int index = 0; index < input.Length; index++)
                {
                    if (Char.IsNumber(input[index]) || Char.IsPunctuation(input[index]))
                    {
                        digitSerie += input[index].ToString();
                    }

                    if (Char.IsLetter(input[index]))
                    {
                        string key = input[index].ToString();
                        int val = string.IsNullOrEmpty(digitSerie) ? 0 : Convert.ToInt32(digitSerie);
                        dicOffset.Add(key, val);
                        digitSerie = string.Empty;
                    }
                }
            }
            catch (Exception Ex)
            {
                Util.LogException(Ex);
            }

            return dicOffset;
        }

        /// <summary>
        /// Folds _specificValue into the offset field for 'd', 'm' or 'y'. The helper compares
        /// against the old _offsetUnit, so the unit is switched only after it runs; any other unit
        /// does nothing.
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
