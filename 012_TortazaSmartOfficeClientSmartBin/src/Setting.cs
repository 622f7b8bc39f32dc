/*
 * Keeps the plug-in's single POSITION setting in a Hashtable that is read from the current user's
 * registry on construction and written back by Save. Load falls back to an empty default when the
 * registry value is missing or empty. Get and Set work only on the in-memory table, so changes
 * reach the registry only after Save.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using Tortaza.SmartOffice.Client.SmartOfficeClientLib;


namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    /// <summary>
    /// This class is responsible to load and save Word Plugin settings
    /// </summary>
    class Setting
    {
        #region "Variables"
        /// <summary>
        /// Filled by Load; if the registry read throws, it stays an empty table, which makes Save
        /// do nothing and Get return empty strings.
        /// </summary>
        private Hashtable _oHashTable = null;



        public static string key_POSITION = "POSITION";

        private static string defval_POSITION = "";

        public static string RegPath_SmartOffice_Binder = "SOFTWARE\\Tortaza Inc\\SmartOffice Binder";
        #endregion

        #region "Constructor"
        /// <summary>
        /// Constructor
        /// </summary>
        public Setting()
        {
            Load();
        }
        #endregion

        #region "Functions"
        private void LoadDefault()
        {
            //Position
            _oHashTable.Add(key_POSITION, defval_POSITION);
        }

        private void Load()
        {
            try
            {
                _oHashTable = new Hashtable();

                //Position
                string positionval = LoadSetting();

                // A missing value and an empty string are treated alike: both store the empty
                // default.
                if (string.IsNullOrEmpty(positionval))
                {
                    LoadDefault();   
                }
                else
                {
                    //populate array with registry                 
                    _oHashTable.Add(key_POSITION, positionval);
                }

            }
            catch (Exception)
            {
                
            }
        }

        public void Save()
        {
            try
            {
                // Only POSITION is written back, and other keys added through Set stay in memory;
                // a null POSITION value makes ToString throw, and that error is swallowed so
                // nothing is written.
                if (_oHashTable == null || _oHashTable.Count <= 0)
                    return;

                //Position
                WriteSetting(_oHashTable[key_POSITION].ToString());
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// get value from the hashtable
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object Get(object key)
        {
            object keyvalue = "";
            try
            {
                if (_oHashTable != null && _oHashTable.ContainsKey(key))
                {
                    // The cast to string throws for a stored non-string value, and the catch then
                    // leaves the empty-string result, so callers get "" both for such values and
                    // for missing keys.
                    keyvalue = (string)_oHashTable[key];                    
                }
            }
            catch (Exception)
            {
                
            }
            return keyvalue;
        }

        /// <summary>
        /// set value to the hash table
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(object key, object value)
        {
            try
            {
                if (_oHashTable != null)
                {
                    //Checks whether entry for this key already exist
                    //If yes, remove it and add fresh entry
                    if (_oHashTable.ContainsKey(key))
                    {
                        // Removing first turns Add into a replacement, since Hashtable.Add throws
                        // on a duplicate key.
                        _oHashTable.Remove(key);
                    }

                    _oHashTable.Add(key, value);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads POSITION from the current user's hive under RegPath_SmartOffice_Binder; the result
        /// is cast to string, so a value of another type throws and Load ends with an empty table.
        /// </summary>
        private string LoadSetting()
        {            
            return (string)SmartOfficeClientLib.Registry.GetRegValue(Microsoft.Win32.Registry.CurrentUser, RegPath_SmartOffice_Binder,
                                          Setting.key_POSITION);
        }

        private void WriteSetting(string value)
        {
            SmartOfficeClientLib.Registry.SetRegValue(Microsoft.Win32.Registry.CurrentUser, RegPath_SmartOffice_Binder,
                                                       Setting.key_POSITION, value, RegistryValueKind.String);
        }

        
        #endregion

    }
}
