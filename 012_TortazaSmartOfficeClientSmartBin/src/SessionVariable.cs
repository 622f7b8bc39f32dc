/*
 * Stores per-document key/value pairs: DocumentSession maps each Word Document object to its own
 * SessionVariable table, created on the first SetValue for that document. Lookups depend on the
 * Document object's own equality and hash code. Every method catches exceptions, logs them through
 * LogWriter and returns normally.
 */
using System;
using System.Collections.Generic;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    class DocumentSession
    {
        private System.Collections.Hashtable _hashtable = new System.Collections.Hashtable();
        LogWriter _LogWriter = LogWriter.Instance;

        public void SetValue(Microsoft.Office.Interop.Word.Document doc, object key, object value)
        {
            try
            {
                SessionVariable sessionVar = null;
                // The first SetValue for a document creates its SessionVariable and stores it.
                // Later calls reuse that table, so all keys set for one document stay together.
                if (_hashtable.Contains(doc))
                {
                    sessionVar = (SessionVariable)_hashtable[doc];
                    sessionVar.SetValue(key, value);
                }
                else
                {
                    sessionVar = new SessionVariable();
                    sessionVar.SetValue(key, value);
                    _hashtable.Add(doc, sessionVar);
                }
            }
            catch (Exception ex)
            {
                _LogWriter.LogException(ex);
            }

        }

        public object GetValue(Microsoft.Office.Interop.Word.Document doc, object key)
        {
            // A document with no table yields string.Empty. A known document with a missing key
            // yields null, because the Hashtable indexer returns null for absent keys.
            object retval = string.Empty;
            try
            {
                // Returns early when no document has ever been stored.
                if (_hashtable.Count == 0)
                    return retval;
                SessionVariable sessionVar = null;
                // The indexer gives null for an unknown document instead of throwing, and the null
                // check below relies on that.
                sessionVar =  (SessionVariable)_hashtable[doc];
                if (sessionVar == null)
                    return retval;
                retval = sessionVar.GetValue(key);
            }
            catch (Exception ex)
            {
                _LogWriter.LogException(ex);
            }
            return retval;
        }

        public void RemoveKey(Microsoft.Office.Interop.Word.Document doc, object key)
        {
            try
            {
                // Unknown documents and missing keys are both ignored, and the document's table is
                // kept even when it becomes empty.
                if (_hashtable.ContainsKey(doc))
                {
                    SessionVariable session = (SessionVariable)_hashtable[doc];
                    if (session != null)
                        session.RemoveKey(key);
                }
            }
            catch (Exception ex)
            {
                _LogWriter.LogException(ex);
            }
        }
    }

    class SessionVariable
    {
        private System.Collections.Hashtable _hashtable = new System.Collections.Hashtable();
        LogWriter _LogWriter = LogWriter.Instance;

        public void SetValue(object key, object value)
        {
            try
            {
                // Remove followed by Add replaces the value. A null key makes the Hashtable throw
                // ArgumentNullException, which is logged, and nothing is stored.
                if (_hashtable.Contains(key))
                {
                    _hashtable.Remove(key);
                    _hashtable.Add(key, value);
                }
                else
                    _hashtable.Add(key, value);
            }
            catch (Exception ex)
            {
                _LogWriter.LogException(ex);
            }
        }

        public object GetValue(object key)
        {
            object retval = string.Empty;
            try
            {
                // If key is null, the indexer throws ArgumentNullException. That is caught and
                // logged, and retval stays string.Empty.
                retval = _hashtable[key];
            }
            catch (Exception ex)
            {
                _LogWriter.LogException(ex);
            }
            return retval;
        }

        public void RemoveKey(object key)
        {
            try
            {
                // Checking first skips a Remove call when the key is absent; a null key still
                // throws and is logged.
                if (_hashtable.Contains(key))
                    _hashtable.Remove(key);
            }
            catch (Exception ex)
            {
                _LogWriter.LogException(ex);
            }
        }
    }
}
