/*
 * Queues mail records and posts each one's XML to the server through SIManager on a
 * BackgroundWorker, then raises OnMailPostingCompleteEvent when the worker finishes. AddRecords
 * adds records, and Run starts a pass that posts those not yet posted. m_PostedCount remembers
 * where the last pass stopped, so a later Run continues from there. Stop discards the worker, and
 * the next Run creates a new one.
 */
using System;
using System.ComponentModel;
using Tortaza.SmartOffice.Client.SmartPost.Util;
using Tortaza.SmartOffice.Client.SmartPost.Constants;

namespace Tortaza.SmartOffice.Client.SmartPost
{
     internal class SmartPostThread
    {
        private BackgroundWorker _BackgroundWorker;
        private SmartObjectArray m_MultipleMailInfo;
        /// <summary>
        /// Index of the next record to post. It is never reset, so later runs do not send already
        /// posted records again.
        /// </summary>
        private int m_PostedCount;

        public delegate void MailPostingCompleteEvent();
        public event MailPostingCompleteEvent OnMailPostingCompleteEvent;

        public SmartPostThread()
        {
            m_MultipleMailInfo = new SmartObjectArray();
        }

        public void AddRecords(SmartObject oMailInfo)
        {
            m_MultipleMailInfo.Add(oMailInfo);
        }
        
        private void InitWorker()
        {
            try
            {
                if (_BackgroundWorker == null)
                {
                    _BackgroundWorker = new BackgroundWorker();
                    _BackgroundWorker.WorkerReportsProgress = true;
                    _BackgroundWorker.WorkerSupportsCancellation = true;
                    _BackgroundWorker.DoWork += new DoWorkEventHandler(_BackgroundWorker_DoWork);
                    _BackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_BackgroundWorker_RunWorkerCompleted);
                }
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        public  void Run()
        {
            try
            {
                InitWorker();
                // A Run while the worker is busy does nothing; records added meanwhile wait for a
                // later Run.
                if (!_BackgroundWorker.IsBusy)
                {
                    _BackgroundWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
        
        public void Stop()
        {
            try
            {
                // PostMailToSO does not check CancellationPending, so cancelling does not end a
                // pass that is already running. Because the completion handler is removed, the
                // completion event is not raised for that pass.
                if (_BackgroundWorker != null && (_BackgroundWorker.IsBusy || !_BackgroundWorker.CancellationPending))
                {
                    _BackgroundWorker.CancelAsync();
                    _BackgroundWorker.DoWork -= new DoWorkEventHandler(_BackgroundWorker_DoWork);
                    _BackgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(_BackgroundWorker_RunWorkerCompleted);
                    _BackgroundWorker.Dispose();
                    _BackgroundWorker = null;
                }
            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }

        private void _BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                PostMailToSO();
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }
        private void _BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Needs a subscriber before the pass ends: with none, invoking the null event
                // throws and the exception is only logged. When Run was called on a thread with a
                // synchronization context, such as a Windows Forms UI thread, this handler runs on
                // that thread.
                OnMailPostingCompleteEvent();
            }
            catch (Exception exc)
            {
                SmartUtil.LogException(exc);
            }
        }

        private void PostMailToSO()
        {
            try
            {
                // The count is read once, so records added during the pass are left for the next
                // Run.
                int count = m_MultipleMailInfo.Count;

                for (int i = m_PostedCount; i < count; i++)
                {
                    SmartObject oMailInfo = m_MultipleMailInfo.GetAt(i);
                    // The position moves past the record before it is sent, so a record whose send
                    // throws is not retried. That exception ends the pass, and the remaining
                    // records wait for the next Run.
                    m_PostedCount = i + 1;
                    string xmlString = oMailInfo.GetAttrValue(Attributes.OFFICE_XMLString);
                    // A record with an empty XML string is skipped, and posting continues with
                    // the next record.
                    if (string.IsNullOrEmpty(xmlString))
                        continue;
                    string responseOffice = SIManager.Instance.SendRequestXML(xmlString);
                    // A non-OK response is logged, and the loop goes on with the next record.
                    if (!SIManager.Instance.IsResponseStatusOK)
                        SmartUtil.LogException(SIManager.Instance.GetLastErrorMessage());
                }

            }
            catch (Exception ex)
            {
                SmartUtil.LogException(ex);
            }
        }
    }
}
