using System;
using Aspose.BarCode;
using Aspose.BarCode.BarCodeRecognition;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{

	/// <summary>
	///  Aspose adapter for licensing the component
	/// </summary>
	public class BarCode
	{
		public BarCode()
		{
			try
			{
				// Licensing failures are swallowed, so construction always succeeds and the
				// component runs unlicensed.
				Aspose.BarCode.License l = new Aspose.BarCode.License();
				l.SetLicense("Aspose.Total_New.lic");
			}
			catch { }
		}

		/// <summary>
		/// Barcode generation is not supported; always returns an empty string.
		/// </summary>
		/// <param name="CodeText">Text to encode in the barcode</param>
		/// <returns>An empty string</returns>
		public string GetBarCodeFromCodeText(string CodeText)
		{
			return string.Empty;
		}

		/// <summary>
		/// Retrieves the text encoded in the specified barcode image.
		/// Currently supports Code128 barcode detection only.
		/// </summary>
		/// <param name="FilePath">Full path to the file in which the barcode exists. Must be an image file.</param>
		/// <returns>Text contained in the barcode</returns>
		public string GetCodeTextFromBarCode(string FilePath)
		{
			string sResult = String.Empty;

			try
				{
				string sCode = String.Empty;
				try
				{
					// Only Code128 symbols are recognized; the reader moves through detected
					// barcodes and stops at the first one with non-empty text, so later barcodes
					// are ignored.
					BarCodeReader reader = new BarCodeReader(FilePath, DecodeType.Code128);
					while (reader.Read())
					{
						sCode = reader.GetCodeText();
						if (!String.IsNullOrEmpty(sCode))
						{
							break;
						}
					}
					reader.Close();
				}
				catch(Exception)
				{ 
					// Let this failover give no value on failure instead of throwing an error
				}

				// Stays empty when nothing is decoded or the reader throws, so callers get an
				// empty string rather than an exception.
				sResult = sCode;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return sResult;
		}
	}
}
