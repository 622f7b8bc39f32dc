/*
 * Adds conversion helpers for ints, bools and strings that catch their own exceptions. Blank text
 * maps to zero or false, and unparsable numbers map to a MinValue sentinel.
 */
using System;

namespace Tortaza.SmartOffice.Client.SOProLauncher
{
    public static class TortazaExtensions
    {
        /// <summary>
        /// Only positive values are true; zero and negatives are false.
        /// </summary>
        public static bool ToBool(this int value)
        {
            return (value > 0);
        }

        public static string ToSequenceString(this int value)
        {
            // Pads to at least four digits: 7 gives 0007, -7 gives -0007, and 12345 stays 12345.
            return string.Format("{0:D4}", value);
        }

        /// <summary>
        /// Numeric text is true only when positive, so "2" is true while "0" and "-1" are false.
        /// Other text is true only for "true" in any letter case, so "yes" is false.
        /// </summary>
        public static bool ToBool(this string value)
        {
            bool ret = false;
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return ret;
                }

                int returnval = 0;

                if (int.TryParse(value, out returnval))
                {
                    ret = (returnval > 0);
                }
                else
                {
                    ret = (value.Equals("true", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        /// <summary>
        /// Blank text becomes 0 and unparsable text becomes int.MinValue, so callers can tell
        /// missing from invalid. IsFileExpired treats both as no expiration given.
        /// </summary>
        public static int ToInt(this string value)
        {
            int ret = int.MinValue;
            try
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = "0";
                }
                int result = 0;
                ret = int.TryParse(value, out result) ? result : int.MinValue;
            }
            catch (Exception)
            {
                ret = int.MinValue;
            }

            return ret;
        }

        /// <summary>
        /// Same pattern as ToInt: blank gives 0.0 and unparsable text gives double.MinValue.
        /// </summary>
        public static double ToDouble(this string value)
        {
            double ret = double.MinValue;
            try
            {
                if(string.IsNullOrWhiteSpace(value))
                {
                    value = "0.0";
                }
                double result=0.0;
                ret = double.TryParse(value, out result) ? result : double.MinValue;
            }
            catch (Exception)
            {
                ret = Int32.MinValue;
            }

            return ret;
        }
    }
}
