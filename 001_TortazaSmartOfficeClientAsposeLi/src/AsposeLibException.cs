/*
 * Defines an Exception subclass whose constructors forward an optional message and inner exception
 * to Exception unchanged.
 */
using System;
using Aspose;

namespace Tortaza.SmartOffice.Client.AsposeLibEx
{
    public class AsposeLibException : Exception
    {
        public AsposeLibException() { }
        public AsposeLibException(string message) : base(message) { }
        /// <summary>
        /// Passing the cause as inner keeps its stack trace reachable through InnerException.
        /// </summary>
        public AsposeLibException(string message, Exception inner) : base(message, inner) { }
    }
}
