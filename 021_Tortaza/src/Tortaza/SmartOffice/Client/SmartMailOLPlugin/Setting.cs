using System;
using System.IO;
using System.Xml;

namespace Tortaza.SmartOffice.Client.SmartMailOLPlugin
{
	/// <summary>
	/// The posting options of the add-in (HKCU ...\SmartMail\PostingOptions, through Util) and
	/// their defaults: the per-user SmartMailDefaults.xml, else the shared one, else
	/// Resource.DefaultPostingOptions.
	/// </summary>
	class Setting
	{
		public static string key_POSITION = "POSITION";
		public static string key_TO = "TO";
		public static string key_BCC = "BCC";
		public static string key_CC = "CC";
		public static string key_FROM = "FROM";
		public static string key_SENT_FROM_OL = "SENT_FROM_OUTLOOK";
		public static string key_SENT_FROM_SO = "SENT_FROM_SMARTOFFICE";
		public static string key_TAG_CONTACTS = "TAG_CONTACTS";
		public static string key_CONFIRMATION_MSG = "CONFIRMATION_MSG";
		public static string key_RefreshMap = "RefreshChoiceMap";
		public static string key_AddEmailToSOContact = "AddEmailToSOContact";
		public static string key_DisableAddEmailToSOContact = "DisableAddEmailToSOContact";
		public static string key_CONTACT = "CONTACT";
		public static string key_OPPORTUNITY = "OPPORTUNITY";
		public static string key_POLICYPCM = "POLICYPCM";
		public static string key_EnableContact = "EnableContact";
		public static string key_EnableOpportunity = "EnableOpportunity";
		public static string key_EnablePolicyPCM = "EnablePolicyPCM";
		/// <summary>
		/// Written by SmartPost ("0" once a mail was posted to a policy contact); no default.
		/// </summary>
		public static string key_HidePolicyButton = "HidePolicyButton";

		/// <summary>
		/// Option key and the element of the defaults XML that gives its default value.
		/// </summary>
		private static readonly string[,] Defaults =
		{
			{ key_POSITION, "Position" }, { key_TO, "To" }, { key_CC, "Cc" }, { key_BCC, "Bcc" }, { key_FROM, "From" },
			{ key_SENT_FROM_OL, "SentFromOL" }, { key_SENT_FROM_SO, "SentFromSO" }, { key_TAG_CONTACTS, "TagContacts" },
			{ key_CONFIRMATION_MSG, "ConfirmationMsg" }, { key_RefreshMap, "RefreshChoiceMap" },
			{ key_AddEmailToSOContact, "AddEmailToSOContact" }, { key_DisableAddEmailToSOContact, "DisableAddEmailToSOContact" },
			{ key_CONTACT, "Contact" }, { key_OPPORTUNITY, "Opportunity" }, { key_POLICYPCM, "PolicyPCM" },
			{ key_EnableContact, "EnableContact" }, { key_EnableOpportunity, "EnableOpportunity" }, { key_EnablePolicyPCM, "EnablePolicyPCM" }
		};

		/// <summary>
		/// Writes every option from the defaults; booleans as "1"/"0", numbers as they are.
		/// </summary>
		public static void SetDefaultSettings()
		{
			try
			{
				XmlDocument xmldoc = ReadDefault();
				for (int i = 0; i < Defaults.GetLength(0); i++)
					Util.SetPostingOption(Defaults[i, 0], GetDefaultValue(xmldoc, Defaults[i, 1]));
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}

		/// <summary>
		/// Writes the default of each option that is missing or empty; the others stay as the user
		/// set them.
		/// </summary>
		public static void RepairSettings()
		{
			try
			{
				XmlDocument xmldoc = ReadDefault();
				for (int i = 0; i < Defaults.GetLength(0); i++)
				{
					if (string.IsNullOrEmpty(Util.GetPostingOption(Defaults[i, 0])))
						Util.SetPostingOption(Defaults[i, 0], GetDefaultValue(xmldoc, Defaults[i, 1]));
				}
			}
			catch (Exception ex)
			{
				Util.LogException(ex);
			}
		}

		private static string GetDefaultValue(XmlDocument xmldoc, string element)
		{
			string text = Util.GetNodeValue(ref xmldoc, element);
			if (text == "true" || text == "false")
				return Util.ToBool(text) ? "1" : "0";
			return text;
		}

		private static XmlDocument ReadDefault()
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.LoadXml(GetDefaultPostingXmlString());
			return xmldoc;
		}

		private static string GetDefaultPostingXmlString()
		{
			string defaultPostingXml = string.Empty;
			string defaultFileName = "SmartMailDefaults.xml";
			string[] files =
			{
				Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tortaza Inc\\Defaults\\" + Util.GetSOVersion()), defaultFileName),
				Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Tortaza Inc\\Defaults"), defaultFileName)
			};
			foreach (string file in files)
			{
				try
				{
					if (!File.Exists(file))
						continue;
					XmlDocument defaultOptionsDoc = new XmlDocument();
					defaultOptionsDoc.Load(file);
					XmlNode postingOptionsNode = defaultOptionsDoc.SelectSingleNode("SmartMail/SmartMailOLPlugin/PostingOptions");
					if (postingOptionsNode != null)
						return postingOptionsNode.OuterXml;
				}
				catch (Exception ex)
				{
					Util.LogException(ex);
				}
			}
			return Resource.DefaultPostingOptions;
		}
	}
}
