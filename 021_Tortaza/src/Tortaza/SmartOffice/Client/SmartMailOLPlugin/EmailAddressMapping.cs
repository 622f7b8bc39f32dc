using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Collections;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
    internal class EmailAddressMapping
    {
        // Constant objects
        private const string NODE_ADDRESSMAPPING = "addressmapping",
                            NODE_ADDRESS = "address",
                            NODE_X400 = "x400",
                            NODE_SMTP = "smtp";

        private Hashtable _MappingTable;

        public EmailAddressMapping()
        {
            _MappingTable = new Hashtable();
            Load();
        }

        /// <summary>
        /// Logs internal addressmapping xml file to the log.
        /// </summary>
        public void LogMappingFile()
        {
            try
            {
                string mappingsFilePath = GetMappingsFilePath();
                if (System.IO.File.Exists(mappingsFilePath))
                {
                    Util.LogMessage(System.IO.File.ReadAllText(mappingsFilePath));
                }
            }
            catch (Exception ex)
            {
                Util.LogException(ex);
            }
        }

        /// <summary>
        /// Loads internal addressmapping xml file.
        /// </summary>
        private void Load()
        {
            try
            {
                string mappingsFilePath = GetMappingsFilePath();
                if (System.IO.File.Exists(mappingsFilePath))
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, external entities and DTDs referenced by the file are not
                    // fetched.
                    document.XmlResolver = null;
                    document.Load(mappingsFilePath);
                    // Each address element must have both x400 and smtp children. A missing child
                    // throws, which ends loading and leaves only the entries read so far.
                    foreach (XmlNode node in document.GetElementsByTagName(NODE_ADDRESS))
                    {
                        // X400
                        string x400 = node.SelectSingleNode(NODE_X400).InnerText;

                        // SMTP
                        string smtp = node.SelectSingleNode(NODE_SMTP).InnerText;

                        // Add to Hash Table.
                        _MappingTable.Add(x400, smtp);
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
        }

        /// <summary>
        /// Saves internal addressmapping xml file.
        /// </summary>
        public void Save()
        {
            try
            {
                if (null == _MappingTable)
                {
                    return;
                }

                string rootXml = string.Empty;

                // Iterate Hashtable and create Addressmapping XmlDocument content
                IEnumerator mappingKeyEnumerator = _MappingTable.Keys.GetEnumerator();
                while (mappingKeyEnumerator.MoveNext())
                {
                    string X400 = (string)mappingKeyEnumerator.Current;
                    string smtpAddress = (string)_MappingTable[X400];

                    // address xml element
                    string addressXmlElement = string.Format("<{0}> <{1}>{2}</{3}> <{4}>{5}</{6}> </{7}>", NODE_ADDRESS, NODE_X400, System.Security.SecurityElement.Escape(X400), NODE_X400, NODE_SMTP, System.Security.SecurityElement.Escape(smtpAddress), NODE_SMTP, NODE_ADDRESS);

                    // Append addressXmlElement to rootXml content.
                    rootXml += addressXmlElement;
                }

                rootXml = string.Format("<{0}>{1}</{2}>", NODE_ADDRESSMAPPING, rootXml, NODE_ADDRESSMAPPING);

                // Instantiate XmlDocument
                XmlDocument document = new XmlDocument();
                document.LoadXml(rootXml);

                // Save Xml Document to file
                document.Save(GetMappingsFilePath());
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }
        }

        private string GetMappingsFilePath()
        {
            string mappingsFilePath = string.Empty;

            try
            {
                // Get Profile directory path.
                string profileDirPath = Util.GetProfileDirPath();

                // Instantiate DirectoryInfo.
                DirectoryInfo profileDirInfo = new DirectoryInfo(profileDirPath);
                if (false == profileDirInfo.Exists)
                {
                    Directory.CreateDirectory(profileDirInfo.FullName);
                }

                // If building the path failed, the result is an empty string. The callers then see
                // the file as missing, or fail to save and log it.
                mappingsFilePath = profileDirPath + @"\" + Constants.MAPPINGS_FILE_NAME;
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }

            return mappingsFilePath;
        }

        // Gets SMTP Address
        public string Get(string key)
        {
            string value = null;

            try
            {
                // Return null, if string key is empty.
                if (string.IsNullOrEmpty(key))
                {
                    return value;
                }

                // Convert key to lower case.
                key = key.ToLower();

                // Checks whether Hashtable contains the key, get SMTP Address from Hash
                // else Not found.
                if (null != _MappingTable)
                {
                    if (_MappingTable.ContainsKey(key))
                    {
                        value = (string)_MappingTable[key];
                    }
                }
            }
            catch (Exception e)
            {
                Util.LogException(e);
            }

            return value;
        }

        // Sets SMTP Address
        public void Set(string key, string value)
        {
            try
            {
                // Return, if string key is empty.
                if (string.IsNullOrEmpty(key))
                {
                    return;
                }

                if (null != _MappingTable)
                {
                    // Convert key to lower case.
                    key = key.ToLower();

                    // Checks whether Hashtable contains the key, if found remove it and add a new key.
                    if (_MappingTable.ContainsKey(key))
                    {
                        _MappingTable.Remove(key);
                    }
                    _MappingTable.Add(key, value);
                }
            } 
            catch (Exception e)
            {
                Util.LogException(e);
            }
        }
    }
}
