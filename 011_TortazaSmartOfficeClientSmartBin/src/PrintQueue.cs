/*
 * Producer and consumer share _Jobs as both the queue and the monitor. Print copies a file and
 * enqueues it. One background STA thread, started by Start, dequeues each file and prints it in
 * order through its own MSWordHelper. Stop lets the worker drain the queue and end, and IsPrinting
 * turns false when it does, so callers can poll it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Tortaza.SmartOffice.Client.SmartBinderPro
{
    /// <summary>
    /// Prints a batch's letters one after another on a worker thread, so the batch goes on while
    /// Word prints. Each file is copied into the batch's PrintQueue folder first, so the caller
    /// may remove or change its own copy.
    /// </summary>
    class PrintQueue
    {
        private readonly string _TransactionId;
        private readonly string _PrinterName;
        private readonly int _FirstPageTrayKind;
        private readonly int _OtherPagesTrayKind;
        private readonly Queue<KeyValuePair<string, EnumInfo.eLetterType>> _Jobs = new Queue<KeyValuePair<string, EnumInfo.eLetterType>>();
        private Thread _Worker;
        private bool _Stopped;
        private bool _IsPrinting;

        public PrintQueue(string transactionId, string printerName, int firstPageTrayKind, int otherPagesTrayKind)
        {
            _TransactionId = transactionId;
            _PrinterName = printerName;
            _FirstPageTrayKind = firstPageTrayKind;
            _OtherPagesTrayKind = otherPagesTrayKind;
        }

        /// <summary>
        /// The worker reads this value once when Run starts, so it must be set before Start.
        /// </summary>
        public bool PrintOnBothSide { get; set; }

        /// <summary>
        /// True from Start until the last queued file is printed after Stop.
        /// </summary>
        public bool IsPrinting
        {
            get { lock (_Jobs) { return _IsPrinting; } }
        }

        public void Start()
        {
            lock (_Jobs)
            {
                // Only one worker runs per instance. A second call does nothing, even after that
                // worker has ended.
                if (_Worker != null) return;
                _Stopped = false;
                _IsPrinting = true;
                _Worker = new Thread(Run) { IsBackground = true, Name = "PrintQueue " + _TransactionId };
                _Worker.SetApartmentState(ApartmentState.STA);
                _Worker.Start();
            }
        }

        public void Print(string docPath, EnumInfo.eLetterType docType)
        {
            try
            {
                string dir = Path.Combine(Util.GetTempDirectory(EnumInfo.eDirectoryType.PRINTQUEUE), _TransactionId);
                Directory.CreateDirectory(dir);
                // For example, a docPath of "a.docx" becomes an eight-character unique name plus
                // ".docx" in the PRINTQUEUE folder under transactionId.
                string queued = Path.Combine(dir, Util.GetUniqueString(8) + Path.GetExtension(docPath));
                File.Copy(docPath, queued, true);
                lock (_Jobs)
                {
                    _Jobs.Enqueue(new KeyValuePair<string, EnumInfo.eLetterType>(queued, docType));
                    // This wakes the worker if it is waiting for a job.
                    Monitor.PulseAll(_Jobs);
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// No more files come; what is queued is still printed.
        /// </summary>
        public void Stop()
        {
            lock (_Jobs)
            {
                _Stopped = true;
                // Without a worker, nothing would clear the flag later, so it is cleared here.
                if (_Worker == null) _IsPrinting = false;
                Monitor.PulseAll(_Jobs);
            }
        }

        private void Run()
        {
            // The helper is created on the worker thread, which is STA, so Word is driven from
            // that thread.
            MSWordHelper word = new MSWordHelper(PrintOnBothSide, _PrinterName);
            try
            {
                Util.LogMessage(string.Format("Print queue {0}: printer {1}, trays {2}/{3}, both sides {4}",
                    _TransactionId, _PrinterName, _FirstPageTrayKind, _OtherPagesTrayKind, PrintOnBothSide));
                while (true)
                {
                    KeyValuePair<string, EnumInfo.eLetterType> job;
                    lock (_Jobs)
                    {
                        while (_Jobs.Count == 0 && !_Stopped) Monitor.Wait(_Jobs);
                        // The loop ends only when the queue is empty and Stop has been called, so
                        // all jobs queued before Stop are printed.
                        if (_Jobs.Count == 0) break;
                        job = _Jobs.Dequeue();
                    }
                    Util.LogMessage("Printing " + job.Key);
                    // An exception here ends the loop and skips the remaining jobs. The finally
                    // block still clears IsPrinting.
                    word.Print(job.Key, _PrinterName, job.Value);
                }
                // Duplex is reset only once, after the whole batch.
                if (PrintOnBothSide)
                {
                    word.ResetDuplexSetting();
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
            finally
            {
                lock (_Jobs) { _IsPrinting = false; }
            }
        }
    }
}
