using System;
using System.Windows.Forms;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    public static class TortazaExtensions
    {
        /// <summary>
        /// Converts a string to integer type. Returns int.MinValue in case of failure.
        /// </summary>
        /// <param name="value">string</param>
        /// <returns>integer value</returns>
        public static int ToInt(this string value)
        {
            // int.MinValue marks failure, so callers can tell a bad string apart from a real zero;
            // blank input is not a failure and yields 0.
            int result = int.MinValue;
            try
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    // Blank or whitespace input is mapped to "0" so it parses to 0 and is not
                    // reported as a failure.
                    value = "0";
                }
                int tempResult = 0;
                // TryParse never throws on bad text, so the catch below is only a fallback; "12a"
                // or "99999999999" gives int.MinValue.
                result = int.TryParse(value, out tempResult) ? tempResult : int.MinValue;
            }
            catch (Exception)
            {
                result = int.MinValue;
            }
            return result;
        }

        /// <summary>
        /// Converts a string to boolean type. Returns false in case of failure.
        /// Handles empty and around these and returns false.
        /// </summary>
        /// <param name="value">string</param>
        /// <returns>boolean value</returns>
        public static bool ToBool(this string value)
        {
            bool result = false;
            try
            {
                // Null and empty give false; whitespace falls through and also ends as false,
                // since it is neither a number nor "true".
                if (string.IsNullOrEmpty(value))
                {
                    return result;
                }
                //Handle integral values
                int intValue = 0;
                // Any integer text decides the result by sign alone: "1" and "5" are true, "0" and
                // "-3" are false.
                if (int.TryParse(value, out intValue))
                {
                    result = intValue > 0;
                    return result;
                }
                // Only "true" in any letter case is true; "yes" or "on" are false.
                result = value.Equals("true", StringComparison.OrdinalIgnoreCase) ? true : false;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Converts a string to double type. Returns 0 in case of failure.
        /// Treats empty or whitespace values as 0.
        /// </summary>
        /// <param name="value">string</param>
        /// <returns>double value</returns>
        public static double ToDouble(this string value)
        {
            double result = 0;
            try
            {
                // Blank input parses as 0, the same value as a failure, so callers cannot tell the
                // two apart.
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = "0";
                }
                double tempResult = 0;
                // double.TryParse uses the current culture, so "1,5" and "1.5" may parse
                // differently on different machines.
                result = double.TryParse(value, out tempResult) ? tempResult : 0;
            }
            catch (Exception)
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Checks if a string value can be parsed to Double type
        /// </summary>
        /// <param name="value">string</param>
        /// <returns>returns true if parsed<br>else false</br></returns>
        public static bool IsDouble(this string value)
        {
            bool result = false;
            try
            {
                double itemValue = 0;
                result = double.TryParse(value, out itemValue);
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Gets a filename extention by enum eLetterFormat
        /// eg. HTML returns '.html'
        /// </summary>
        /// <param name="value">eLetterFormat enum value</param>
        /// <returns>file extension as string</returns>
        public static string GetExtension(this EnumInfo.eLetterFormat value)
        {
            string result = string.Empty;
            try
            {
                // Any format not listed leaves the result empty, so callers get "" rather than an
                // exception.
                switch (value)
                {
                    case EnumInfo.eLetterFormat.HTML:
                        result = ".html";
                        break;
                    case EnumInfo.eLetterFormat.MSWORD:
                        result = ".docx";
                        break;
                    case EnumInfo.eLetterFormat.RTF:
                        result = ".rtf";
                        break;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Searches the Items' text property and returns the Index of first item that matches with 'text'
        /// </summary>
        /// <param name="items">ComboBoxExtended.ObjectCollection</param>
        /// <param name="comboboxItemText">Item Text to Search</param>
        /// <returns>Index of first matching item if found else -1</returns>
        public static int IndexOfText(this ComboBox.ObjectCollection items, string comboboxItemText)
        {
            int result = -1;
            try
            {
                foreach (var item in items)
                {
                    // Items that are not ComboBoxItem2 are skipped; the match on Text is exact and
                    // case-sensitive.
                    if (item is ComboBoxItem2 && (item as ComboBoxItem2).Text == comboboxItemText)
                    {
                        // IndexOf searches again by equality, so if an earlier item compares equal
                        // to this one, that earlier index is returned.
                        result = items.IndexOf(item);
                        break;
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
        /// Searches the Items' value property and returns the Index of first item that matches with 'value'
        /// </summary>
        /// <param name="items">ComboBoxExtended.ObjectCollection</param>
        /// <param name="comboboxItemValue">Item Value to Search</param>
        /// <returns>Index of first matching item if found else -1</returns>
        public static int IndexOfValue(this ComboBox.ObjectCollection items, string comboboxItemValue)
        {
            int result = -1;
            try
            {
                foreach (var item in items)
                {
                    // The match on Value is exact and case-sensitive, and only ComboBoxItem2 items
                    // are checked.
                    if (item is ComboBoxItem2 && (item as ComboBoxItem2).Value == comboboxItemValue)
                    {
                        result = items.IndexOf(item);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            return result;
        }
    }
}
