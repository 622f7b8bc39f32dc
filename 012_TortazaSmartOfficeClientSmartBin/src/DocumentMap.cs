/*
 * Keeps one process-wide table from string keys to LetterInfo objects, reached through the static
 * Instance built when the class is first used. Add replaces an existing entry, Get returns null
 * for an unknown key, and Remove ignores unknown keys.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace Tortaza.SmartOffice.Client.SmartBinderWordPlugin
{
    class DocumentMap
    {
        private System.Collections.Hashtable _DocumentMap;
        private static readonly DocumentMap _Instance = new DocumentMap();

        public static DocumentMap Instance
        {
            get { return _Instance; }
        }

        private DocumentMap()
        {
            try
            {
                _DocumentMap = new System.Collections.Hashtable();
            }
            catch (Exception)
            {
            }
        }

        public void Add(string key, LetterInfo letterinfo)
        {
            // Removing first turns Add into an overwrite; Hashtable.Add on its own throws
            // ArgumentException for a duplicate key.
            if (_DocumentMap.ContainsKey(key))
                _DocumentMap.Remove(key);
            _DocumentMap.Add(key, letterinfo);
        }

        public LetterInfo Get(string key)
        {
            if (_DocumentMap.ContainsKey(key))
            {
                return (LetterInfo)_DocumentMap[key];
            }
            else
                return null;
        }

        public void Remove(string key)
        {
            if (_DocumentMap.ContainsKey(key))
                _DocumentMap.Remove(key);
        }
    }
}
