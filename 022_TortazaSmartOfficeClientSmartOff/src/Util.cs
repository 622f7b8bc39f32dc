/*
 * Shared helpers for the analyzer: a static log writer, cache files in the temp folder for
 * requests and responses, response checking, request-template lookup, the insert-or-update flow
 * for the SmartAnalyzer record, and opening an Outlook message about uploaded logs. Each request
 * travels as XML written to a uniquely named cache file, and that file's path is passed to
 * SIHelper.SendFile. InsertUpdateSADetails drives SAUpdater: it clears stale records, searches for
 * the current one, and sends an insert or an update depending on the search total. The helpers
 * catch their own exceptions, log them, and return an empty string or false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Tortaza.SmartOffice.Client.SmartOfficeAnalyzer
{
	internal class Util
	{
		/// <summary>
		/// Built once from the path that GetLogFilePath returns; every logging method here forwards
		/// to this writer.
		/// </summary>
		private static Tortaza.SmartOffice.Client.SmartOfficeClientLib.LogWriter m_logwriter = Tortaza.SmartOffice.Client.SmartOfficeClientLib.LogWriterFactory.GetLogWriter(GetLogFilePath());

		public static void LogException(Exception ex)
		{
			m_logwriter.LogException(ex);
		}

		public static void LogException(string logtext)
		{
			m_logwriter.LogException(logtext);
		}

		public static void LogMessage(string logtext)
		{
			m_logwriter.LogMessage(logtext, reformatxml: false);
		}

		public static void LogMessage(string logtext, bool reformatxml)
		{
			m_logwriter.LogMessage(logtext, reformatxml);
		}

		public static void LogFlush()
		{
			m_logwriter.Flush();
		}

		public static string GetLogFilePath()
		{
			string result = string.Empty;
			try
			{
				// The log folder sits under the temp path, with the root folder and then the log
				// folder, and is created if it is missing.
				result = Path.Combine(Path.GetTempPath(), Constants.DIR_ROOT_NAME, Constants.DIR_LOG_NAME);
				if (!Directory.Exists(result))
				{
					Directory.CreateDirectory(result);
				}
				// If creating the folder throws, result still holds the folder path without the
				// file name.
				result = Path.Combine(result, Constants.LOGFILE_NAME);
			}
			catch (Exception ex)
			{
				// This can run while m_logwriter is still being set up, when there is nothing to
				// log to yet.
				if (m_logwriter != null)
				{
					LogException(ex);
				}
			}
			return result;
		}

		internal static void InsertUpdateSADetails()
		{
			try
			{
				bool recordExists = false;
				SAUpdater sAUpdater = new SAUpdater();
				// Stale records are cleared first, before the current record is searched for.
				sAUpdater.ClearOldRecords();
				LogMessage("Inserting/Updating SmartAnalyzer details.");
				string searchRequest = sAUpdater.GetSearchRequest();
				LogMessage(searchRequest, reformatxml: true);
				string requestFile = GetRequestFile(searchRequest);
				string response = SIHelper.Instance.SendFile(requestFile, string.Empty);
				LogMessage(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveSOJSessionInfo(response), reformatxml: true);
				// A record counts as existing only when the search succeeds and its total is above
				// zero; a total of 1 leads to an update, while a total of 0 or a failed search
				// leads to an insert.
				if (CheckResponse(response))
				{
					// A total that is not a number makes Convert throw; the catch logs it and
					// neither an insert nor an update is sent.
					recordExists = Convert.ToInt32(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.GetAttributeValue(XDocument.Parse(response).Root, "search", "total")) > 0;
				}
				searchRequest = ((!recordExists) ? sAUpdater.GetInsertRequest() : sAUpdater.GetUpdateRequest());
				LogMessage(searchRequest, reformatxml: true);
				response = SIHelper.Instance.SendFile(GetRequestFile(searchRequest), string.Empty);
				LogMessage(Tortaza.SmartOffice.Client.SmartOfficeClientLib.Xml.RemoveSOJSessionInfo(response), reformatxml: true);
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		internal static bool CheckResponse(string response)
		{
			bool result = false;
			try
			{
				if (!string.IsNullOrWhiteSpace(response))
				{
					XDocument xDocument = XDocument.Parse(response);
					if (xDocument.Descendants("_status").Any())
					{
						// Only the first _status element counts, and its value must be exactly OK,
						// case-sensitive; blank or unparsable text gives false.
						result = xDocument.Descendants("_status").First().Value == "OK";
					}
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return result;
		}

		internal static string GetRequestFile(string RequestXml)
		{
			string result = string.Empty;
			try
			{
				string cacheDirectory = GetCacheDirectory();
				// New unique numbers are drawn until no file with that name exists in the cache
				// folder.
				string fileName = "request_" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
				string filePath = cacheDirectory + "\\" + fileName;
				while (File.Exists(filePath))
				{
					fileName = "request_" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
					filePath = cacheDirectory + "\\" + fileName;
				}
				FileInfo fileInfo = new FileInfo(filePath);
				if (fileInfo.Exists)
				{
					fileInfo.Delete();
				}
				FileStream fileStream = fileInfo.Create();
				if (fileStream.CanWrite)
				{
					// The request is written as UTF-8 with no byte order mark, because GetBytes
					// adds none.
					byte[] bytes = Encoding.UTF8.GetBytes(RequestXml);
					fileStream.Write(bytes, 0, bytes.Length);
					fileStream.Close();
					fileStream.Dispose();
				}
				// Returns the full path that callers pass to SendFile; on failure the result is an
				// empty string.
				result = fileInfo.FullName;
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return result;
		}

		internal static string GetResponseFile()
		{
			string result = string.Empty;
			try
			{
				string cacheDirectory = GetCacheDirectory();
				string fileName = "response_" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
				string filePath = cacheDirectory + "\\" + fileName;
				while (File.Exists(filePath))
				{
					fileName = "request_" + Tortaza.SmartOffice.Client.SmartOfficeClientLib.Util.GetUniqueNo() + ".ezd";
					filePath = cacheDirectory + "\\" + fileName;
				}
				FileInfo fileInfo = new FileInfo(filePath);
				// The response file is always left existing and empty, and its full path is
				// returned.
				if (!fileInfo.Exists)
				{
					FileStream fileStream = fileInfo.Create();
					fileStream.Close();
					fileStream.Dispose();
				}
				else
				{
					fileInfo.Delete();
					FileStream fileStream2 = fileInfo.Create();
					fileStream2.Close();
					fileStream2.Dispose();
				}
				result = fileInfo.FullName;
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return result;
		}

		internal static string GetCacheDirectory()
		{
			string result = string.Empty;
			try
			{
				// The path is joined with backslashes under the temp folder and is returned even
				// when creating the folder fails.
				result = Path.GetTempPath() + Constants.DIR_ROOT_NAME + "\\" + Constants.DIR_TEMP_NAME + "\\" + Constants.DIR_CACHE_NAME;
				DirectoryInfo directoryInfo = new DirectoryInfo(result);
				if (!directoryInfo.Exists)
				{
					Directory.CreateDirectory(directoryInfo.FullName);
				}
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return result;
		}

		internal static string GetRequestByID(string requestid)
		{
			string result = string.Empty;
			try
			{
				// Same lookup as SAUpdater's: Single throws on zero or several matches, and the
				// caller then gets an empty string.
				result = (from el in XDocument.Parse(Resources.SiRequests).Descendants("SIRequest")
					where (string)el.Attribute("id") == requestid
					select el).Descendants("request").Single().ToString();
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return result;
		}

		internal static bool SendMail(string OfficeName, string UserName)
		{
			bool result = false;
			try
			{
				bool outlookRunning = false;
				try
				{
					// GetActiveObject throws COMException when no running instance is registered,
					// and the process list is then searched for an Outlook process.
					if (System.Runtime.InteropServices.Marshal.GetActiveObject(Constants.OUTLOOK_PROGID) != null)
					{
						outlookRunning = true;
					}
				}
				catch (System.Runtime.InteropServices.COMException)
				{
					Process[] processes = Process.GetProcesses();
					foreach (Process process in processes)
					{
						if (process.ProcessName.Equals("OUTLOOK", StringComparison.OrdinalIgnoreCase) || process.ProcessName.Equals("OUTLOOK.EXE", StringComparison.OrdinalIgnoreCase))
						{
							outlookRunning = true;
							break;
						}
					}
				}
				string outlookPath = Tortaza.SmartOffice.Client.SmartOfficeClientLib.Registry.GetPathFromProgid(Constants.OUTLOOK_PROGID);
				// Without an Outlook path, nothing is started and false is returned.
				if (string.IsNullOrEmpty(outlookPath))
				{
					LogMessage("\n\tCould not find the Outlook Application Path");
					return result;
				}
				// The directory is everything before the last backslash; a path without one makes
				// Substring throw, so the method returns false.
				string outlookDirectory = outlookPath.Substring(0, outlookPath.LastIndexOf("\\"));
				if (!outlookRunning)
				{
					Process outlookProcess = new Process();
					outlookProcess.EnableRaisingEvents = false;
					outlookProcess.StartInfo.FileName = outlookPath;
					outlookProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
					outlookProcess.StartInfo.WorkingDirectory = outlookDirectory;
					outlookProcess.StartInfo.UseShellExecute = true;
					outlookProcess.Start();
					// Integer division gives the number of waits; for example, 10000 and 500 would
					// give 20. The do-while waits at least once, even when this is zero.
					int triesLeft = Constants.DELAY_TIME / Constants.SLEEP_TIME;
					do
					{
						System.Threading.Thread.Sleep(Constants.SLEEP_TIME);
						try
						{
							outlookProcess.Refresh();
							// Reading Modules throws while the new process is not ready. Once it
							// succeeds the wait ends; otherwise one try is spent.
							_ = outlookProcess.Modules;
							triesLeft = 0;
						}
						catch (Exception)
						{
							triesLeft--;
						}
					}
					while (triesLeft > 0);
				}
				// Quotes and ampersands are stripped because the subject sits inside the quoted /m
				// argument, where & separates the fields; Main & Co and jdoe give MAIN  CO_JDOE.
				string subject = (OfficeName.ToUpper() + "_" + UserName.ToUpper()).Replace("\"", string.Empty).Replace("&", string.Empty);
				// /c ipm.note opens a new mail item, and /m fills the subject and body in mailto
				// style.
				string arguments = "/c ipm.note /m \"&subject={0}_LOGS&body=Logs uploaded on {1}.\"";
				arguments = string.Format(arguments, subject, DateTime.Now.ToString("MM-dd-yyyy"));
				LogMessage("\n\t" + arguments);
				Process mailProcess = new Process();
				mailProcess.EnableRaisingEvents = false;
				mailProcess.StartInfo.FileName = outlookPath;
				mailProcess.StartInfo.Arguments = arguments;
				mailProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
				mailProcess.StartInfo.WorkingDirectory = outlookDirectory;
				mailProcess.StartInfo.UseShellExecute = true;
				mailProcess.Start();
				// True means Outlook was started with the message switches, not that a mail was
				// sent.
				result = true;
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
			return result;
		}
	}
}
