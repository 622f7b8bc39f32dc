/*
 * Shared constants: separators, the application and root folder names, the XML element names
 * NotesMail looks up in a decoded mail description, and the registry location of the stored Notes
 * password.
 */
using System;
using System.Linq;

namespace Tortaza.SmartOffice.Client.SmartBinderNotesLib
{
	class Constants
	{
		#region Variables ...
		internal static readonly int	SORC_APPID		= 20;

		/// <summary>
		/// Taken from Environment.NewLine when the type initializes, so it matches the running
		/// platform rather than being fixed.
		/// </summary>
		public static readonly string	NEW_LINE		= Environment.NewLine;
		public static readonly string	TAB				= "\t";
		public static readonly string	QUOTE			= "\"";

		public static readonly string AppName			= "SmartBinderNotesLib";
		public static readonly string DIR_ROOT_NAME		= "Tortaza Inc";
		public static readonly string DIR_LOG_NAME		= "SmartBinder";

		public static readonly string NODE_ATTACH		= "attach";
		public static readonly string NODE_BCC			= "bcc";
		public static readonly string NODE_BODY			= "body";
		public static readonly string NODE_BODYFORMAT	= "bodyformat";
		public static readonly string NODE_CC			= "cc";
		public static readonly string NODE_CLSID		= "clsid";
		public static readonly string NODE_MAIL			= "mail";
		public static readonly string NODE_PATH			= "path";
		public static readonly string NODE_POST			= "post";
		public static readonly string NODE_SUBJECT		= "subject";
		public static readonly string NODE_TO			= "to";
		public static readonly string NODE_FROM			= "from";

		public static readonly string RegKey_LNPassword		= "LNPWD"; 
		/// <summary>
		/// Subkey under HKEY_CURRENT_USER that both GetLNPassword and SetLNPassword use; changing
		/// it or the root folder name leaves a previously stored password unread.
		/// </summary>
		public static readonly string RegPath_SmartOffice_Binder = @"SOFTWARE\" + DIR_ROOT_NAME + @"\SmartOffice Binder";
        #endregion
	}
}
