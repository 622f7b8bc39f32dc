/*
 * Reads printer information from the local print system through System.Drawing.Printing. Each
 * method builds a fresh PrinterSettings and selects a printer by setting PrinterName. It then
 * reads the names, the default flag, the paper sources or the duplex state. Nothing is shared
 * between calls. Every method logs any exception and returns a fallback: null, the empty string,
 * an empty dictionary, 0, false or -1.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace Tortaza.SmartOffice.Client.SmartOfficeClientLib
{
    /// <summary>
    /// Utility class to retrieve Printer related information.
    /// </summary>
    public static class Printer
    {
        public static string[] GetInstalledPrinters()
        {
            // Stays null if the enumeration throws. When no printer is valid, the result is an
            // empty array instead.
            string[] arrPrinters = null;
            try
            {
                string strPrinters = string.Empty;
                System.Drawing.Printing.PrinterSettings printerSettings = new
                    System.Drawing.Printing.PrinterSettings();
                foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    printerSettings.PrinterName = printer;
                    // Printers that report IsValid false are left out entirely.
                    if (printerSettings.IsValid)
                    {
                        if (printerSettings.IsDefaultPrinter)
                        {
                            // Prepending puts the default printer first. For installed A, B (the
                            // default) and C, the string grows as "A," then "B,A," then "B,A,C,",
                            // and the split yields B, A, C.
                            strPrinters = printer + "," + strPrinters;
                        }
                        else
                        {
                            strPrinters = strPrinters + printer + ",";
                        }
                    }
                }
                // RemoveEmptyEntries drops the trailing comma's empty piece. A printer name that
                // itself contains a comma ends up as two entries.
                arrPrinters = strPrinters.Split(new string[]{","},
                    StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return arrPrinters;
        }

        public static string GetDefaultPrinter()
        {
            string defPrinter = string.Empty;
            try
            {
                System.Drawing.Printing.PrinterSettings printerSettings = new
                    System.Drawing.Printing.PrinterSettings();
                foreach (string printer in
                    System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    printerSettings.PrinterName = printer;
                    if (printerSettings.IsValid)
                    {
                        if (printerSettings.IsDefaultPrinter)
                        {
                            // Takes the first valid printer flagged as default. The result stays
                            // empty if none is flagged.
                            defPrinter = printer;
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return defPrinter;
        }

        public static Dictionary<string, int> GetPrinterTrays(string printername)
        {
            Dictionary<string, int> arrStorageSources = new Dictionary<string, int>();

            try
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = printername;

                PrintDocument pd = new PrintDocument();
                pd.PrinterSettings = printerSettings;

                for (int i = 0; i < pd.PrinterSettings.PaperSources.Count; i++)
                {
                    PaperSource StorageSource = pd.PrinterSettings.PaperSources[i];
                    // Sources with a RawKind of 1000 or more are skipped. Names are trimmed before
                    // the duplicate check, so for two sources named "Tray 1" and "Tray 1 " only
                    // the first is kept.
                    if (StorageSource.RawKind < 1000
                        && !arrStorageSources.ContainsKey(StorageSource.SourceName.Trim()))
                    {
                        arrStorageSources.Add(StorageSource.SourceName.Trim(), StorageSource.RawKind);
                    }
                }
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return arrStorageSources;
        }


        public static int GetTrayRawKind(string printerName, string trayName)
        {
            int intRawKind = 0;
            try
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = printerName;
                for (int i = 0; i < printerSettings.PaperSources.Count; i++)
                {
                    // The match is on trimmed names and ignores case, and the first match's
                    // RawKind wins. The result is 0 when nothing matches or when trayName is null
                    // and the call throws.
                    if (printerSettings.PaperSources[i].SourceName.Trim().Equals(
                        trayName.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        intRawKind = printerSettings.PaperSources[i].RawKind;
                        break;
                    }
                }


            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return intRawKind;
        }

        public static bool CanDuplex(string printerName)
        {
            bool bDuplex = false;
            try
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = printerName;
                // False when the printer cannot be read.
                bDuplex = printerSettings.CanDuplex;
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return bDuplex;
        }

        public static int GetDuplexValue(string printerName)
        {
            int intDuplex = -1;
            try
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = printerName;
                // The Duplex enum value is returned as its integer. The result is -1 when reading
                // the setting throws.
                intDuplex = (int)printerSettings.Duplex;
            }
            catch (Exception exp)
            {
                ILogWriter oLogger = LogWriterFactory.GetLogWriter(string.Empty);
                oLogger.LogException(exp);
            }
            return intDuplex;
        }
    }
}
