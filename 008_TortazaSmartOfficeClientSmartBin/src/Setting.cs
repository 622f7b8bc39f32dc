/*
 * Keeps a small key/value settings table in isolated storage scoped to the current user and
 * assembly. The constructor loads it. When the settings file is absent it starts from two default
 * keys mapped to null; otherwise it deserializes the whole Hashtable with BinaryFormatter. Get and
 * Set work only on the table in memory, and changes reach storage only when Save rewrites the
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections;
using Tortaza.SmartOffice.Client.SmartBinder.SmartBinderConstants;

namespace Tortaza.SmartOffice.Client.SmartBinder
{
    class Setting
    {
        #region private members
        private string m_sSettingFileName = Constants.SETTINGS_FILE_NAME;
        private Hashtable m_oHashTable = null;
        #region setting keys and its name
        public static string key_MCBROWSER_POS = "MCBROWSER_POS";
        public static string key_LOG_DELETION_DATE = "LOG_DELETION_DATE";
        #endregion

        #region setting default values
        /// <summary>
        /// Null defaults mean Get returns null for these keys until something is Set.
        /// </summary>
        private static object defval_MCBROWSER_POS = null;
        private static object defval_LogDeletionDate = null;
        #endregion
        
        #endregion private members
        
        #region constructor
        public Setting()
        {
            Load();
        }
        #endregion constructor

        #region private methods
        private void LoadDefault()
        {
            m_oHashTable = new Hashtable();
            m_oHashTable.Add(key_MCBROWSER_POS, defval_MCBROWSER_POS);
            m_oHashTable.Add(key_LOG_DELETION_DATE, defval_LogDeletionDate);
        }

        private void Load()
        {
            IsolatedStorageFile storageFile = null;
           
            storageFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);

            // With no stored file, defaults are built in memory; nothing is written until Save.
            if (storageFile.GetFileNames(m_sSettingFileName).Length == 0)
            {
                LoadDefault();
                return;
            }

            // Load has no catch, so a failed open or deserialize propagates out of the
            // constructor; the finally still closes the stream.
            Stream strm = new IsolatedStorageFileStream(m_sSettingFileName, System.IO.FileMode.OpenOrCreate, storageFile);
           
            if (strm != null)
            {
                try
                {
                    IFormatter formatter = new BinaryFormatter();
                    // The stored table replaces the defaults entirely; default keys absent from
                    // the file are not added back.
                    m_oHashTable = (Hashtable)formatter.Deserialize(strm);
                }
                finally
                {
                    strm.Close();
                }
            }
        }

        #endregion
        
        #region public methods
        public void Save()
        {
            if(m_oHashTable == null)
                return;

            IsolatedStorageFile storageFile = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            // FileMode.Create truncates any existing file, so the whole table is rewritten each
            // time.
            Stream strm = new IsolatedStorageFileStream(m_sSettingFileName, System.IO.FileMode.Create, storageFile);
            if (strm != null)
            {
                try
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(strm, m_oHashTable);
                }
                finally
                {
                    strm.Close();
                }
            }
        }

        /// <summary>
        /// A missing key and a key stored with a null value both give null.
        /// </summary>
        public object Get(object key)
        {
            object retVal = null;
            if (m_oHashTable == null)
                return retVal;

            if (m_oHashTable.ContainsKey(key))
            {
                retVal = m_oHashTable[key];
            }
            return retVal;
        }

        public void Set(object key, object value)
        {
            try
            {
                if (m_oHashTable == null)
                    return;

                // Remove then Add replaces an existing value; any exception, such as a null key,
                // is swallowed and the table is left as it was.
                if (m_oHashTable.ContainsKey(key))
                {
                    m_oHashTable.Remove(key);
                }
                m_oHashTable.Add(key, value);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
