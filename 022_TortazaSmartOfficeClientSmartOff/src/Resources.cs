namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
	[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCode]
	internal class Resources
	{
		private static System.Resources.ResourceManager resourceMan;

		private static System.Globalization.CultureInfo resourceCulture;

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					System.Resources.ResourceManager resourceManager = (resourceMan = new System.Resources.ResourceManager("Tortaza.SmartOffice.Client.SmartOfficeAnalyzer.Resources", typeof(Resources).Assembly));
				}
				return resourceMan;
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static System.Drawing.Icon ezlogo
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("ezlogo", resourceCulture);
			}
		}

		internal static string FRMINPUT_TXT
		{
			get
			{
				return ResourceManager.GetString("FRMINPUT_TXT", resourceCulture);
			}
		}

		internal static string MSG_RESETSETTINGS
		{
			get
			{
				return ResourceManager.GetString("MSG_RESETSETTINGS", resourceCulture);
			}
		}

		internal static string SiRequests
		{
			get
			{
				return ResourceManager.GetString("SiRequests", resourceCulture);
			}
		}

		internal static System.Drawing.Icon smartanalyzer
		{
			get
			{
				return (System.Drawing.Icon)ResourceManager.GetObject("smartanalyzer", resourceCulture);
			}
		}

		internal static string TXT_BTNCANCEL
		{
			get
			{
				return ResourceManager.GetString("TXT_BTNCANCEL", resourceCulture);
			}
		}

		internal static string TXT_BTNOK
		{
			get
			{
				return ResourceManager.GetString("TXT_BTNOK", resourceCulture);
			}
		}

		internal static string TXT_GRPBOX_TEXT
		{
			get
			{
				return ResourceManager.GetString("TXT_GRPBOX_TEXT", resourceCulture);
			}
		}

		internal static string TXT_OFFICENAME
		{
			get
			{
				return ResourceManager.GetString("TXT_OFFICENAME", resourceCulture);
			}
		}

		internal static string TXT_USERNAME
		{
			get
			{
				return ResourceManager.GetString("TXT_USERNAME", resourceCulture);
			}
		}

		internal Resources()
		{
		}
	}
}
