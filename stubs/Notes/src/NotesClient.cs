// Stand-in for the Lotus Notes client installation (host program): where the client keeps its
// notes.ini, its ID file and its databases. The folder is NOTES_STANDIN_DIR, else
// "<LocalApplicationData>/Lotus Notes Stand-in". notes.ini holds Name=Value lines (MailServer,
// MailFile, KeyFileName); the ID file named by KeyFileName holds the password that unlocks it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Domino
{
	internal static class NotesClient
	{
		internal static string DataDir
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("NOTES_STANDIN_DIR");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lotus Notes Stand-in");
				return dir;
			}
		}

		internal static Dictionary<string, string> ReadIni()
		{
			string ini = Path.Combine(DataDir, "notes.ini");
			if (!File.Exists(ini))
				throw new COMException("Notes client is not set up: " + ini + " not found.");

			Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string line in File.ReadAllLines(ini))
			{
				int i = line.IndexOf('=');
				if (i > 0)
					values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
			}
			return values;
		}

		/// <summary>A database path as Notes names it ("mail\jdoe.nsf"), under the data folder.</summary>
		internal static string DatabasePath(string file)
		{
			return Path.Combine(DataDir, file.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
		}
	}
}
