using System.ComponentModel;
using System.Runtime.InteropServices;

using Tortaza.SmartOffice.Client.SmartExportPro.Constants;
namespace Tortaza.SmartOffice.Client.SmartExportPro
{
	/// <summary>
	/// Enums shared across the export features. Their names and numbers are matched against strings
	/// and values exchanged elsewhere, so members should not be renamed or renumbered.
	/// </summary>
	[ComVisible(false)]
	public class EnumInfo
	{
		internal enum eColumnType
		{
			dtStr,
			dtInt,
			dtDouble,
			dtDate,
			dtDateTime,
			dtLookup
		}
		
		/// <summary>
		/// The member order sets the numbers, so new operators belong at the end.
		/// </summary>
		internal enum eSQLOP
		{
			NONE,
			ISNULL,
			EQ,     
			NOTEQ,	
			LIKE,
			NOTLIKE,
			LT,		
			NOTLT,	
			GT,		
			NOTGT,	
			BT,
			NOTBT,
			CONTN,
			NOTCONTN,
			RANGE,
			NOTNULL,
			BLANK,
			NOTBLANK,
            POPULARDATES
		}

		internal enum eProcessType
		{
			NONE,
			DYNAMIC_REPORT,
			PDF_REPORT,
			EXPORT_LIST,
			UPLOAD_TEMPLATE
		}

		internal enum eDirectoryType
		{
			CACHE,
			DOWNLOAD,
			EXPORT,
			TEMP,
			UPLOAD
		}
		internal enum eSSExportFormat
		{
			NONE,
			EXCEL,
			CSV,
			XML,
			TSV,
			PDF
		}
		internal enum eSSExportApplication
		{
			NONE,
			BROWSER,
			SAVE2FILE,
			MSWORD,
			MSEXCEL,
			NOTEPAD
		}

		internal enum eDate
		{
			DAY,
			MONTH,
			YEAR
		}

        /// <summary>
        /// The numbers are explicit and leave gaps at 13 and 20, so they must be kept as they are
        /// rather than made sequential.
        /// </summary>
        public enum eDymoBarcodeType
        {
            //
            // Summary:
            //     A Code 39 bar code.
            Code39 = 1,
            //
            // Summary:
            //     A Code 39 CS bar code.
            Code39CS = 2,
            //
            // Summary:
            //     A Code 128 bar code.
            Code128Auto = 3,
            //
            // Summary:
            //     A Code 128 A bar code.
            Code128A = 4,
            //
            // Summary:
            //     A Code 128 B bar code.
            Code128B = 5,
            //
            // Summary:
            //     A Code 128 C bar code.
            Code128C = 6,
            //
            // Summary:
            //     A Code 2 of 5 bar code.
            Code2of5 = 7,
            //
            // Summary:
            //     A UPC-A bar code.
            UpcA = 8,
            //
            // Summary:
            //     A UPC-E bar code.
            UpcE = 9,
            //
            // Summary:
            //     An EAN-8 bar code.
            Ean8 = 10,
            //
            // Summary:
            //     An EAN-13 bar code.
            Ean13 = 11,
            //
            // Summary:
            //     A Code CODABAR bar code.
            Codabar = 12,
            //
            // Summary:
            //     Code39 correct sum. Code39 with modulo 43 1 sum checksum.
            Code39LibR = 14,
            //
            // Summary:
            //     Code39 correct sum. Code39 with modulo 43 2 sum checksum.
            Code39LibL = 15,
            //
            // Summary:
            //     Codabar correct sum. Codabar with modulo 16 1 sum checksum.
            CodabarLibR = 16,
            //
            // Summary:
            //     Codabar correct sum. Codabar with modulo 16 2 sum checksum.
            CodabarLibL = 17,
            //
            // Summary:
            //     A Code 128 composte bar code.
            Code128Ean = 18,
            //
            // Summary:
            //     A ITF 14 bar code.
            Itf14 = 19,
            //
            // Summary:
            //     A PDF417 bar code.
            Pdf417 = 21
        }

        public enum eDymoBarcodeTextPosition
        {
            None = 0,
            Top = 1,
            Bottom = 2
        }

        public enum eDymoBarcodeSize
        {
            Small = 0,
            Medium = 1,
            Large = 2
        }

        public enum eDymoHorizontalAlignment
        {
            Center,
            Left,
            Right
        }

        /// <summary>
        /// Each Description gives the paper code and label size. Two layouts share each paper and
        /// differ only in where the barcode goes.
        /// </summary>
        public enum eLabelLayout
        {
            [Description("paper:30252, size:1 1/8\" x 3 1/2\"")]
            Address = 1,
            [Description("paper:30252, size:1 1/8\" x 3 1/2\"")]
            Address_Barcode_Top = 2,
            [Description("paper:30321, size:1 4/10\" x 3 1/2\"")]
            Large_Address = 3,
            [Description("paper:30321, size:1 4/10\" x 3 1/2\"")]
            Large_Address_Barcode_Top = 4
        }
	}
}
