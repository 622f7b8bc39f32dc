/*
 * Collects static helpers used across the plug-in for the Word version, image transparency and
 * colour replacement, and string conversions. Others generate unique id strings, clean file names,
 * find and activate Word windows through user32, and read version and path information. Most
 * helpers catch their own exceptions and return a default (an empty string, zero or false) instead
 * of throwing. GetSOVersion and the two GetTransparentImage overloads do not catch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Text;
using System.Windows.Forms;

using Tortaza.SmartOffice.Client.SmartOfficeClientLib;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{

    /// <summary>
    /// This class contains some utility functions used for performing various operations
    /// </summary>
    class Util
    {
        /// <summary>
        /// Functions to find and set focus to windows
        /// </summary>
        /// <param name="lpClassName"></param>
        /// <param name="lpWindowName"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("user32.dll"), System.Security.SuppressUnmanagedCodeSecurity]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// SetActiveWindow and SetForegroundWindow are called together by SetFocus, and their
        /// return values are ignored.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll"), System.Security.SuppressUnmanagedCodeSecurity]
        private static extern IntPtr SetActiveWindow(IntPtr hwnd);

        [System.Runtime.InteropServices.DllImport("user32.dll"), System.Security.SuppressUnmanagedCodeSecurity]
        private static extern Boolean SetForegroundWindow(IntPtr hwnd);


        /// <summary>
        /// Function to get word version
        /// </summary>
        /// <returns></returns>
        public static double GetWordVersion()
        {
            double dWordVersion = 11;

            try
            {
                // Creates the COM object from a fixed class id and casts it to Word.Application;
                // after Version is read, the runtime wrapper is released with ReleaseComObject,
                // and Quit is not called.
                Microsoft.Office.Interop.Word.Application App = (Microsoft.Office.Interop.Word.Application)(System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"))));
                if (App != null)
                {
                    // Version is parsed with en-US rules, so "12.5" gives 12.5 whatever the user's
                    // locale.
                    dWordVersion = ToDouble(App.Version);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(App);
                }
            }
            catch (Exception)
            { }

            return dWordVersion;
        }

        /// <summary>
        /// Function to convert image to transparent image
        /// </summary>
        /// <param name="hbitmap"></param>
        /// <returns></returns>
        public static Image GetTransparentImage(IntPtr hbitmap)
        {
            return GetTransparentImage(Image.FromHbitmap(hbitmap));

        }

        /// <summary>
        /// Function to convert image to transparent
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public static Image GetTransparentImage(Image src)
        {
            // Copies into a new Bitmap so the source image keeps its pixels, then makes every
            // magenta pixel transparent.
            Bitmap result = new Bitmap(src);
            result.MakeTransparent(Color.Magenta);
            return result;
        }

        /// <summary>
        /// Function to Replace color from image
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="oldcolor"></param>
        /// <param name="newcolor"></param>
        public static void ReplaceColor(ref Bitmap bmp, Color oldcolor, Color newcolor)
        {
            try
            {
                Size size = bmp.Size;

                for (int iCol = 0; iCol < size.Width; iCol++)
                {
                    for (int jRow = 0; jRow < size.Height; jRow++)
                    {
                        Color pix = bmp.GetPixel(iCol, jRow);
                        // Compares full ARGB values, so a pixel matches only when alpha as well as
                        // red, green and blue equal oldcolor's; every pixel is read and written
                        // one at a time through GetPixel and SetPixel.
                        if (pix.ToArgb() == oldcolor.ToArgb())
                            bmp.SetPixel(iCol, jRow, newcolor);
                    }
                }
            }
            catch (Exception) { }
        }   

        /// <summary>
        /// Function to convert value to boolean
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ToBool(string value)
        {
            bool bool_value = false;
            try
            {
                if (string.IsNullOrEmpty(value))
                    return false;

                // Recognises "true" and "false" in any case. Other text is parsed as an integer
                // and counts as true only when positive: "2" is true, "0" and "-1" are false, and
                // unparsable text such as "yes" is false.
                if (value.Equals("true", StringComparison.OrdinalIgnoreCase))
                    return true;

                if (value.Equals("false", StringComparison.OrdinalIgnoreCase))
                    return false;


                bool_value = (Convert.ToInt32(value) > 0) ? true : false;
            }
            catch (Exception)
            {
                bool_value = false;
            }

            return bool_value;
        }

        /// <summary>
        /// Function to convert string to base 64
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string String2Base64(string text)
        {
            string base64text = string.Empty;
            try
            {
                // Encodes the text's UTF-8 bytes; a null text throws inside the try and yields an
                // empty string.
                base64text = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            }
            catch (Exception) { }
            return base64text;

        }

        /// <summary>
        /// Function to convert base 64 to string
        /// </summary>
        /// <param name="base64text"></param>
        /// <returns></returns>
        public static string Base64ToString(string base64text)
        {
            string text = string.Empty;
            try
            {
                // Invalid Base64 or null input produces an empty string.
                text = Encoding.UTF8.GetString(System.Convert.FromBase64String(base64text));
            }
            catch (Exception) { }
            return text;

        }

        /// <summary>
        /// Function to find node value
        /// </summary>
        /// <param name="xmldoc"></param>
        /// <param name="tagname"></param>
        /// <returns></returns>
        public static string GetNodeValue(ref XmlDocument xmldoc, string tagname)
        {
            string value = string.Empty;
            try
            {
                XmlNodeList nodelist = xmldoc.GetElementsByTagName(tagname);
                // Only the first element with the tag name, anywhere in the document, is read; its
                // InnerText joins the text of all its descendants.
                if (nodelist.Count > 0)
                    value = nodelist[0].InnerText;
            }
            catch (Exception) { }

            return value;
        }

        /// <summary>
        /// Function to uniquely generate a unique number
        /// </summary>
        /// <returns></returns>
        public static string GetUniqueNo()
        {
            string uniqno = string.Empty;

            try
            {
                // Takes the first eight bytes of a new GUID as a signed 64-bit number, so the
                // result can be negative and begin with '-'.
                byte[] _byte = Guid.NewGuid().ToByteArray();
                long i = BitConverter.ToInt64(_byte, 0);
                uniqno = Convert.ToString(i);
            }
            catch (Exception)
            { }

            return uniqno;
        }

        /// <summary>
        /// Function to unique  generate string - Its alpha-numeric
        /// </summary>
        /// <param name="nBit"></param>
        /// <returns></returns>
        public static string GetUniqueString(int nBit)
        {
            string uniqno = string.Empty;
            try
            {
                char[] array = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
                                   'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J',
                                   'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T',
                                   'U', 'V', 'W', 'X', 'Y', 'Z' };

                byte[] _byte = Guid.NewGuid().ToByteArray();
                // Masking with long.MaxValue clears the sign bit so the value is non-negative
                // before the base-36 conversion.
                long i = BitConverter.ToInt64(_byte, 0) & long.MaxValue;

                long arrayCount = array.Length;
                int[] result = new int[nBit];
                int quotient;
                int resultIndex = nBit;
                // Fills result from the right with base-36 digits. Unused leading slots stay 0,
                // digits beyond nBit are dropped, and TrimStart removes leading '0' characters, so
                // the string is at most nBit long. For i = 71 and nBit = 4: 71 % 36 = 35 puts 'Z'
                // in slot 3, and 71 / 36 = 1 puts '1' in slot 2, so "001Z" trims to "1Z". A zero
                // nBit gives an empty string, and a negative one throws and also gives an empty
                // string.
                while (i > 0 && resultIndex > 0)
                {
                    quotient = (int)(i % arrayCount);
                    result[--resultIndex] = quotient;
                    i = i / arrayCount;
                }

                for (int iloop = 0; iloop < result.Length; iloop++)
                    uniqno += array[result[iloop]].ToString();

                uniqno = uniqno.TrimStart('0');

            }
            catch (Exception)
            { }

            return uniqno;
        }

        /// <summary>
        /// Function to remove invalid charactors from file name
        /// </summary>
        /// <param name="filename"></param>
        public static void MakeValidFileName(ref string filename)
        {
            try
            {
                char[] rchar = System.IO.Path.GetInvalidFileNameChars();

                // Removes invalid characters one at a time until none remain, so "a:b?.txt"
                // becomes "ab.txt"; separators such as '\' are removed too, since they are invalid
                // in file names.
                int index = filename.IndexOfAny(rchar);
                while (index > -1)
                {
                    filename = filename.Remove(index, 1);
                    index = filename.IndexOfAny(rchar);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Function to set focus to window handle
        /// </summary>
        /// <param name="hwnd"></param>
        public static void SetFocus(IntPtr hwnd)
        {
            try
            {

                SetActiveWindow(hwnd);
                SetForegroundWindow(hwnd);
            }
            catch (Exception)
            { }
        }

        public static IntPtr FindWordWindow(string WindowName)
        {
            IntPtr hwnd = IntPtr.Zero;
            try
            {
                // Looks for a top-level window of class "OpusApp" whose title matches WindowName;
                // IntPtr.Zero means none was found.
                hwnd = FindWindow("OpusApp", WindowName);
            }
            catch (Exception)
            { }

            return hwnd;
        }

        public static double ToDouble(string text)
        {
            double value = 0.0;
            try
            {
                // Parsing is fixed to en-US number rules, so '.' is the decimal separator even
                // under locales that use ','; text that fails to parse gives 0.0.
                System.Globalization.NumberFormatInfo provider = (new System.Globalization.CultureInfo("en-US", false)).NumberFormat;
                value = Convert.ToDouble(text, provider);
            }
            catch (Exception)
            { }

            return value;
        }


        /// <summary>
        /// Function to get utilities version
        /// </summary>
        /// <returns></returns>
        public static string GetUtilitiesVersion()
        {
            string filever = string.Empty;

            try
            {
                string version = string.Empty;
                string progid = "SmartOffice.SmartBinder.SmartBinderConnect";

                string srvPath = Registry.GetPathFromProgid(progid);
                if (!string.IsNullOrEmpty(srvPath))
                {
                    if (File.Exists(srvPath))
                    {
                        version = System.Diagnostics.FileVersionInfo.GetVersionInfo(srvPath).FileVersion;
                        version = version.Replace(",", ".");
                        version = version.Replace(" ", "");
                        filever = version;
                    }
                }
            }
            catch (Exception) { }

            return filever;
        }

        public static string GetSOVersion()
        {
            // Reads SOVersion from the current user's hive with no exception handling, so a
            // registry error or a non-string value reaches the caller.
            string key = "Software\\Tortaza Inc\\SODI\\";
            return (string)Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, key, "SOVersion");
        }
        /// <summary>
        /// Function to get Assembly Path
        /// </summary>
        /// <returns></returns>
        public static string GetAssemblyPath()
        {
            string assemblyPath = string.Empty;
            try
            {
                // CodeBase is a URI, so it is turned into a path and unescaped, with "%20" back to
                // spaces, before the directory is taken; on failure an empty string is returned.
                string codeBaseUrl = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                System.UriBuilder uri = new System.UriBuilder(codeBaseUrl);
                string original_Dir = System.Uri.UnescapeDataString(uri.Path);
                assemblyPath = Path.GetDirectoryName(original_Dir);

            }
            catch (Exception)
            { }

            return assemblyPath;
        }
    }
}
