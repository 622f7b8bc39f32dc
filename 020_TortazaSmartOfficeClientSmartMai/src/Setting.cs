/*
 * Loads the default posting options and stores each one through Util.SetPostingOption.
 * SetDefaultSettings first runs ReadDefault, which fills the shared static defval fields from an
 * XML string that GetDefaultPostingXmlString picks from three sources in turn. The first is a
 * per-user file in a folder named after the SmartOffice version, the second is a common file, and
 * the last is the embedded resource. Each value is taken from the first element with a matching
 * tag name. Errors are logged and never thrown to callers.
 */
using System;
using System.Xml;
using System.IO;

namespace Tortaza.SmartOffice.Client.SmartMailLNPlugin
{
	class Setting
	{
		/// <summary>
		/// The values 1, 2 and 4 are distinct bits.
		/// </summary>
		public enum ePostingOption
		{
			POST_TO_SO_WITH_CONF = 1,
			AUTOPOST_WITHOUT_CONF = 2,
			MANUAL_POST = 4
		}

		/// <summary>
		/// These are the option names that SetDefaultSettings passes to Util.SetPostingOption, each
		/// paired with its defval field.
		/// </summary>
		public static string key_POSITION = "POSITION";
		public static string key_TO = "TO";
		public static string key_BCC = "BCC";
		public static string key_CC = "CC";
		public static string key_FROM = "FROM";
		public static string key_SENT_FROM_LN = "SENT_FROM_LOTUSNOTES";
		public static string key_SENT_FROM_SO = "SENT_FROM_SMARTOFFICE";
		public static string key_TAG_CONTACTS = "TAG_CONTACTS";
		public static string key_CONFIRMATION_MSG = "CONFIRMATION_MSG";
        public static string key_RefreshMap = "RefreshChoiceMap";
        public static string key_AddEmailToSOContact = "AddEmailToSOContact";
        public static string key_DisableAddEmailToSOContact = "DisableAddEmailToSOContact";

		/// <summary>
		/// These fields keep whatever ReadDefault last assigned; before any successful read they
		/// hold false, 0 or "". ReadDefault does not set defval_POSITION, so SetDefaultSettings
		/// always writes "" for POSITION.
		/// </summary>
		private static string defval_POSITION = "";
		private static bool defval_TO;
		private static bool defval_BCC;
		private static bool defval_CC;
		private static bool defval_FROM;
		private static bool defval_TAG_CONTACTS;
		private static int defval_SENT_FROM_LN;
		private static int defval_SENT_FROM_SO;
		private static bool defval_ConfirmationMsg;
		private static bool defval_RefreshChoiceMap;
		private static bool defval_AddEmailToSOContact;
        private static bool defval_DisableAddEmailToSOContact;


		public Setting()
		{
		}

		/// <summary>
		/// ReadDefault must run before the writes so that they use fresh values. Booleans are
		/// stored as "1" or "0" and integers as text, so a SentFromLN of 2 becomes "2". If one
		/// write throws, the writes after it are skipped.
		/// </summary>
		public static void SetDefaultSettings()
		{
			try
			{
				ReadDefault();

				Util.SetPostingOption(key_POSITION, defval_POSITION);
				Util.SetPostingOption(key_TO, (defval_TO) ? "1" : "0");
				Util.SetPostingOption(key_BCC, (defval_BCC) ? "1" : "0");
				Util.SetPostingOption(key_CC, (defval_CC) ? "1" : "0");
				Util.SetPostingOption(key_FROM, (defval_FROM) ? "1" : "0");
				Util.SetPostingOption(key_SENT_FROM_LN, Convert.ToString(defval_SENT_FROM_LN));
				Util.SetPostingOption(key_SENT_FROM_SO, Convert.ToString(defval_SENT_FROM_SO));
				Util.SetPostingOption(key_TAG_CONTACTS, (defval_TAG_CONTACTS) ? "1" : "0");
				Util.SetPostingOption(key_CONFIRMATION_MSG, (defval_ConfirmationMsg) ? "1" : "0");
                Util.SetPostingOption(key_RefreshMap, (defval_RefreshChoiceMap) ? "1" : "0");
                Util.SetPostingOption(key_AddEmailToSOContact, (defval_AddEmailToSOContact) ? "1" : "0");
                Util.SetPostingOption(key_DisableAddEmailToSOContact, (defval_DisableAddEmailToSOContact) ? "1" : "0");
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// If the XML string is empty, LoadXml throws and no field changes. Convert.ToInt32("")
		/// throws, so a missing SentFromLN element stops the method after TO, CC, BCC and FROM are
		/// set, and the later fields keep their old values.
		/// </summary>
		private static void ReadDefault()
		{
			try
			{
                string deffile = GetDefaultPostingXmlString();
                XmlDocument xmldoc = new XmlDocument();
				xmldoc.LoadXml(deffile);
                
				defval_TO = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.To));
				defval_CC = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.Cc));
				defval_BCC = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.Bcc));
				defval_FROM = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.From));
				defval_SENT_FROM_LN = Convert.ToInt32(GetElementValue(ref xmldoc, DefaultPostingOptions.SentFromLN));
				defval_SENT_FROM_SO = Convert.ToInt32(GetElementValue(ref xmldoc, DefaultPostingOptions.SentFromSO));
				defval_TAG_CONTACTS = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.TagContacts));
				defval_ConfirmationMsg = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.ConfirmationMsg));
                defval_RefreshChoiceMap = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.RefreshChoiceMap));
                defval_AddEmailToSOContact = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.AddEmailToSOContact));
                defval_DisableAddEmailToSOContact = Util.ToBool(GetElementValue(ref xmldoc, DefaultPostingOptions.DisableAddEmailToSOContact));
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}
		}

        /// <summary>
        /// Returns the OuterXml of the PostingOptions node from the first source that yields one,
        /// or "" if an unexpected error escapes the fallback chain.
        /// </summary>
        private static string GetDefaultPostingXmlString()
        {
            string defaultPostingXml = string.Empty;
            try 
            {
                string defaultFileName = "SmartMailDefaults.xml";

                // Get from user profile folder
                string soVersion = Util.GetSOVersion();
                // With version "9.1" the path is %APPDATA%\Tortaza Inc\Defaults\9.1. With an
                // empty version the file is read from Defaults itself.
                string userDefaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tortaza Inc\\Defaults\\" + soVersion);
                string userDefaultFile = Path.Combine(userDefaultPath, defaultFileName);
                if (File.Exists(userDefaultFile))
                {
                    try 
                    {
                        XmlDocument defaultOptionsDoc = new XmlDocument();
                        defaultOptionsDoc.Load(userDefaultFile);
                        // The path is evaluated from the document node, so the root element must
                        // be SmartMail. When the node is absent, the string stays empty and the
                        // next source is tried.
                        XmlNode postingOptionsNode = defaultOptionsDoc.SelectSingleNode("SmartMail/SmartMailLNPlugin/PostingOptions");
                        if (postingOptionsNode != null)
                            defaultPostingXml = postingOptionsNode.OuterXml;
                    }
                    catch(Exception ex) 
                    {
                        // A file that exists but fails to load is only logged, and the search
                        // moves on to the common file.
                        Util.LogException(ex);
                    }
                }

                // Get from All users profile folder
                if (string.IsNullOrEmpty(defaultPostingXml))
                {
                    // Unlike the per-user path, this folder has no version subfolder.
                    string commonDefaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Tortaza Inc\\Defaults");
                    userDefaultFile = Path.Combine(commonDefaultPath, defaultFileName);
                    if (File.Exists(userDefaultFile))
                    {
                        try
                        {
                            XmlDocument defaultOptionsDoc = new XmlDocument();
                            defaultOptionsDoc.Load(userDefaultFile);
                            XmlNode postingOptionsNode = defaultOptionsDoc.SelectSingleNode("SmartMail/SmartMailLNPlugin/PostingOptions");
                            if (postingOptionsNode != null)
                                defaultPostingXml = postingOptionsNode.OuterXml;
                        }
                        catch(Exception ex) 
                        {
                            Util.LogException(ex);
                        }
                    }
                }

                // Fall back to resource defaults
                if (string.IsNullOrEmpty(defaultPostingXml))
                {
                    // The resource is used only when neither file produced a PostingOptions node.
                    defaultPostingXml = Resource.DefaultPostingOptions;
                }
            }
            catch(Exception ex) 
            {
                Util.LogException(ex);
            }
            return defaultPostingXml;
        }

		/// <summary>
		/// GetElementsByTagName searches at any depth, so when a tag occurs more than once, the
		/// first one in document order wins. The method returns "" when the tag is absent or an
		/// error occurs.
		/// </summary>
		private static string GetElementValue(ref XmlDocument xmldoc, string elementTagName)
		{
			string text = string.Empty;
			try 
			{
				XmlNodeList nodelist = xmldoc.GetElementsByTagName(elementTagName);
				XmlNode node = null;

				if (nodelist.Count > 0)
				{
					node = nodelist.Item(0);
					text = node.InnerText;
				}
			}
			catch(Exception ex)
			{
				Util.LogException(ex);
			}

			return text;
		}
	}

    
}
