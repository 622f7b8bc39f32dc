using System;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
	/// <summary>
	/// Indicates file not found.
	/// </summary>
	public class FileNotFoundException : AsposeLibException
	{

		//---------------------- Fields ---------------------------

		static string _message = "File not found (";

		//---------------------- Constructor methods ---------------------------

		/// <summary> 
		/// Initializes a new instance of the <see cref="FileNotFoundException"/> class.
		/// </summary>		
		private FileNotFoundException()
		{
		}

		/// <summary>
		/// The FileNotFoundException Constructor
		/// </summary>
		/// <param name="message">The Passed Message</param>
		public FileNotFoundException(string message) : base(_message + message + ")") { }

		/// <summary>
		/// The FileNotFoundException Constructor
		/// </summary>
		/// <param name="message">The Passed Message</param>
		/// <param name="inner">The Passed Exception</param>
		public FileNotFoundException(string message, Exception inner) : base(_message + message + ")", inner) { }
	}


	/// <summary>
	/// Indicates specified file could not be accessed.
	/// </summary>
	public class FileNotAccessibleException : AsposeLibException
	{

		//---------------------- Fields ---------------------------

		static string _message = "File not accessible (";

		//---------------------- Constructor methods ---------------------------

		/// <summary> 
		/// Initializes a new instance of the <see cref="FileNotAccessibleException"/> class.
		/// </summary>		
		private FileNotAccessibleException()
		{
		}

		/// <summary>
		/// The FileNotAccessibleException Constructor
		/// </summary>
		/// <param name="message">The Passed Message</param>
		public FileNotAccessibleException(string message) : base(_message + message + ")") { }

		/// <summary>
		/// The FileNotAccessibleException Constructor
		/// </summary>
		/// <param name="message">The Passed Message</param>
		/// <param name="inner">The Passed Exception</param>
		public FileNotAccessibleException(string message, Exception inner) : base(_message + message + ")", inner) { }
	}

	/// <summary>
	/// Indicates file is corrupted.
	/// </summary>
	public class FileCorruptedException : AsposeLibException
	{

		//---------------------- Fields ---------------------------

		static string _message = "File Corrupted (";

		//---------------------- Constructor methods ---------------------------

		/// <summary> 
		/// Initializes a new instance of the <see cref="FileCorruptedException"/> class.
		/// </summary>		
		private FileCorruptedException()
		{
		}

		/// <summary>
		/// The FileCorruptedException Constructor
		/// </summary>
		/// <param name="message">The Passed Message</param>
		public FileCorruptedException(string message) : base(_message + message + ")") { }

		/// <summary>
		/// The FileCorruptedException Constructor
		/// </summary>
		/// <param name="message">The Passed Message</param>
		/// <param name="inner">The Passed Exception</param>
		public FileCorruptedException(string message, Exception inner) : base(_message + message + ")", inner) { }
	}
}
