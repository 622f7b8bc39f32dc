/*
 * Static helpers for the mail wrappers: a new temporary folder per call, short random base-36
 * strings for file names and content ids, splitting an address string into address and display
 * name, and two number checks. Each helper catches its own exceptions and gives back an empty
 * string or false instead of throwing.
 */
using System;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    class Util
    {
        private const string EZD_STR = "Tortaza Inc";
        private const string ASPOSELIBEX_STR = "AsposeLibEx";

        public static string GetTempFolder()
        {
            string folder = string.Empty;
            try
            {
                // Yields %TEMP%\Tortaza Inc\AsposeLibEx\<random>, created if absent. Any failure
                // returns an empty string.
                folder = System.IO.Path.GetTempPath() + EZD_STR + "\\" + ASPOSELIBEX_STR;

                // GetRandomFileName gives a name with a dot and an extension; the part before the
                // dot becomes the folder name, so each call makes a new folder.
                string randomName = System.IO.Path.GetRandomFileName();
                string tempFolderName = randomName.Substring(0, randomName.IndexOf("."));
                folder = folder + "\\" + tempFolderName;
                if(!System.IO.Directory.Exists(folder))
                {
                    System.IO.Directory.CreateDirectory(folder);
                }
            }
            catch(Exception ex)
            {
                folder = string.Empty;
            }
            return folder;
        }

        /// <summary>
        /// nBit is the most base-36 digits the result can have.
        /// </summary>
        public static string GetUniqueString(int nBit)
        {
            string val = string.Empty;
            
            try
            {
                char[] CharSet = {'0','1','2','3',
                                    '4','5','6','7','8','9',
                                    'A','B','C','D','E','F',
                                    'G','H','I','J','K','L','M',
                                    'N','O','P','Q','R','S','T',
                                    'U','V','W','X','Y','Z'};

                // The first eight bytes of a new GUID are read as a long, and the sign bit is
                // cleared so the value is non-negative and every remainder falls between 0 and 35.
                long value = BitConverter.ToInt64(Guid.NewGuid().ToByteArray(),0) & long.MaxValue;
                long targetBase = CharSet.Length;

                int[] buffer = new int[nBit];
                int ndx = nBit;
                // Digits fill the buffer from the right. Higher digits beyond nBit are dropped,
                // and slots that are never filled stay 0.
                while (value > 0 && ndx > 0)
	            {
		            int digit = (int)(value % targetBase);
                    buffer[--ndx] = digit;
                    value = value / targetBase;
	            }

                for (int count = 0; count < buffer.Length; count++)
                {
                    val += CharSet[(int)(buffer.GetValue(count))].ToString();
                }

                // For example, with nBit 5 and value 100, the digits 2 and 28 give "0002S", which
                // is trimmed to "2S"; a zero value trims to an empty string.
                val = val.TrimStart('0');

            }
            catch(Exception ex)
            {
                val = string.Empty;
            }
            return val;
        }

        /// <summary>
        /// For text of the form "Name" &lt;m&gt;, the part inside the angle brackets becomes mailid
        /// and the first quoted part becomes displayname. Without brackets, mailid is the whole
        /// input.
        /// </summary>
        public static void GetMailAddress(string fulladdress, ref string mailid, ref string displayname)
        {
            try
            {
                mailid = string.Empty;
                displayname = string.Empty;

                int ndxstart = fulladdress.IndexOf("<");
                int ndxend = fulladdress.IndexOf(">");

                if(ndxstart != -1 && ndxend != -1)
                {
                    mailid = fulladdress.Substring(ndxstart + 1, ndxend - ndxstart - 1);
                }

                // With no opening quote ndxstart is -1, so the pair check below fails and
                // displayname stays empty.
                ndxstart = fulladdress.IndexOf("\"",0);
                ndxend = fulladdress.IndexOf("\"", ndxstart + 1);

                if(ndxstart != -1 && ndxend != -1)
                {
                    displayname = fulladdress.Substring(ndxstart + 1, ndxend - ndxstart - 1);
                }

                if(string.IsNullOrEmpty(mailid))
                    mailid = fulladdress;
            }
            catch(Exception ex)
            { mailid = string.Empty;}
        }

        /// <summary>
        /// Accepts an optional sign and digits, with at most one dot that must be followed by at
        /// least one digit: "-3" and ".5" match, "1." and "1e5" do not, and null gives false.
        /// </summary>
        public static bool IsNumber(string text)
        {
            bool isNum = false;
            try
            {
                System.Text.RegularExpressions.Regex expParser = new System.Text.RegularExpressions.Regex(@"^[-+]?[0-9]*\.?[0-9]+$");
                isNum = expParser.IsMatch(text);
            }
            catch (Exception ex)
            { }
            return isNum;
        }

        /// <summary>
        /// Uses invariant-culture Float parsing, so "1e5" and " 2.5 " pass while "1,5" and "1,000"
        /// fail.
        /// </summary>
        public static bool IsDouble(string text)
        {
            if(string.IsNullOrEmpty(text)) return false;
            bool isNum = false;
            try
            {
                double num = 0;
                isNum = double.TryParse(text,System.Globalization.NumberStyles.Float,System.Globalization.NumberFormatInfo.InvariantInfo,out num);
            }
            catch(Exception ex)
            { }
            return isNum;
        }
    }
}
