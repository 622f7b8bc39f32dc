using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Value conversions that give a default instead of throwing.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// Null, empty or unparsable text gives 0.
        /// </summary>
        public static int ToInt(string value)
        {
            int result = 0;
            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    int.TryParse(value.Trim(), out result);
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return result;
        }

        /// <summary>
        /// "true" or "false" in any case, or an integer where above zero means true; anything else
        /// gives false.
        /// </summary>
        public static bool ToBool(string value)
        {
            bool result = false;
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return false;
                }
                value = value.Trim();
                if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    result = true;
                }
                else if (!value.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    result = ToInt(value) > 0;
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return result;
        }

        /// <summary>
        /// The value as text (a registry value, a cell): null gives 0 or false.
        /// </summary>
        public static int ToInt(object value)
        {
            return ToInt(Convert.ToString(value));
        }

        public static bool ToBool(object value)
        {
            return ToBool(Convert.ToString(value));
        }

        /// <summary>
        /// Null, empty or unparsable text gives 0 (invariant culture, so "16.0" is 16).
        /// </summary>
        public static double ToDouble(object value)
        {
            double result = 0;
            double.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// The index-th part of the text split by the delimiter (Util.GetSubStrByIndex).
        /// </summary>
        public static string GetSubStrByIndex(this string value, string delimeter, int index)
        {
            return Util.GetSubStrByIndex(value, delimeter, index);
        }

        /// <summary>
        /// The text with the XML special characters escaped, so it can stand as an element value;
        /// null gives an empty string.
        /// </summary>
        public static string ToValidXmlString(this string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : SecurityElement.Escape(value);
        }

        /// <summary>
        /// Base64 of the text's UTF-8 bytes; null gives an empty string.
        /// </summary>
        public static string String2Base64(this string text)
        {
            string result = string.Empty;
            try
            {
                result = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return result;
        }

        /// <summary>
        /// The text a base64 string holds (system ANSI code page, as the parts' own copies decode);
        /// bad base64 gives an empty string.
        /// </summary>
        public static string Base64ToString(this string base64text)
        {
            string plainText = string.Empty;
            try
            {
                plainText = System.Text.Encoding.Default.GetString(Convert.FromBase64String(base64text));
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return plainText;
        }

        public static Bitmap IconToBitmap(Icon icon)
        {
            Bitmap bitmap = null;
            try
            {
                if (icon != null)
                {
                    bitmap = icon.ToBitmap();
                }
            }
            catch (Exception ex) { LogWriterFactory.GetLogWriter("").LogException(ex); }
            return bitmap;
        }

        public static SecureString StringToSecureString(string value)
        {
            SecureString secure = new SecureString();
            if (value != null)
            {
                foreach (char c in value)
                {
                    secure.AppendChar(c);
                }
            }
            secure.MakeReadOnly();
            return secure;
        }

        public static string SecureStringToString(SecureString value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
