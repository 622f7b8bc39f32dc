/*
 * Routes debug log and error messages to static handlers that callers can replace, tagging each
 * message with the caller's file, line and method, and filters them by namespace. The static
 * constructor subscribes the default handlers and records every namespace of the types in this
 * assembly as enabled; DebugNamespace can switch one off. Log and DebugNamespace are marked
 * Conditional on DEBUG, so their calls are removed from builds without that symbol, while Error
 * runs in all builds. The default handlers format one line and pass it to SmartUtil.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Reflection;
using Tortaza.SmartOffice.Client.SmartPost.Util;

namespace Tortaza.SmartOffice.Client.SmartPost
{
    public class Debug
    {
        public delegate void LogHandler(string msg, string file, int lineNumber, string method);
        public delegate void ErrorHandler(string msg, string file, int lineNumber, string method);

        /// <summary>
        /// Assigned in the static constructor. Other code can add handlers with +=, which run after
        /// the default one, or remove the default with -=.
        /// </summary>
        public static event LogHandler OnLog;
        public static event ErrorHandler OnError;

        protected static Hashtable namespaces;
        static Debug()
        {
            OnLog = new LogHandler(DefaultLogHandler);
            OnError = new ErrorHandler(DefaultErrorHandler);

            namespaces = new Hashtable();
            // An instance is created only to reach this assembly, which the protected constructor
            // allows from inside the class.
            Assembly assembly = Assembly.GetAssembly(new Debug().GetType());
            Type[] types = assembly.GetTypes();

            foreach (Type t in types)
            {
                if (!namespaces.Contains(t.Namespace))
                    namespaces.Add(t.Namespace, true);
            }
        }

        protected Debug() { }

        [Conditional("DEBUG")]
        public static void DebugNamespace(string ns, bool b)
        {
            // Unknown namespaces are ignored, so only namespaces of this assembly's types can be
            // switched.
            if (namespaces.Contains(ns))
                namespaces[ns] = b;
        }
        public static Hashtable Namespaces
        {
            get { return namespaces; }
        }
        [Conditional("DEBUG")]
        public static void Log(string msg)
        {
            if (OnLog != null)
            {
                // Frame 1 is the caller of Log, not Log itself. File name and line number come
                // from debug symbols and are null and 0 without them.
                StackFrame frame = new StackFrame(1, true);
                // The caller's namespace must be in the table. For a caller outside this assembly
                // the lookup returns null, and unboxing null to bool throws.
                if ((bool)namespaces[frame.GetMethod().DeclaringType.Namespace])
                    OnLog(msg, frame.GetFileName(), frame.GetFileLineNumber(), frame.GetMethod().ToString());
            }
        }
        public static void Error(string msg)
        {
            if (OnError != null)
            {
                StackFrame frame = new StackFrame(1, true);
                // Same caller frame, namespace filter and caller rule as Log.
                if ((bool)namespaces[frame.GetMethod().DeclaringType.Namespace])
                    OnError(msg, frame.GetFileName(), frame.GetFileLineNumber(), frame.GetMethod().ToString());
            }
        }
        /// <summary>
        /// Builds one line in the form "[ERROR file:line method]: msg" plus a newline and passes it
        /// to SmartUtil.LogException. DefaultLogHandler uses the same layout with LOG and
        /// SmartUtil.LogMessage.
        /// </summary>
        public static void DefaultErrorHandler(string msg, string file, int lineNumber, string method)
        {
            System.Text.StringBuilder logMessage = new System.Text.StringBuilder();
            logMessage.Append("[ERROR ");
            logMessage.Append(file);
            logMessage.Append(":");
            logMessage.Append(lineNumber);
            logMessage.Append(" ");
            logMessage.Append(method);
            logMessage.Append("]: ");
            logMessage.Append(msg);
            logMessage.Append("\n");
            SmartUtil.LogException(logMessage.ToString());
        }
        public static void DefaultLogHandler(string msg, string file, int lineNumber, string method)
        {
            System.Text.StringBuilder logMessage = new System.Text.StringBuilder();
            logMessage.Append("[LOG ");
            logMessage.Append(file);
            logMessage.Append(":");
            logMessage.Append(lineNumber);
            logMessage.Append(" ");
            logMessage.Append(method);
            logMessage.Append("]: ");
            logMessage.Append(msg);
            logMessage.Append("\n");
            SmartUtil.LogMessage(logMessage.ToString());
        }
    }
}
