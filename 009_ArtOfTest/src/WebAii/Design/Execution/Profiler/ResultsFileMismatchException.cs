/*
 * Internal exception type with no added state; its constructors pass the message and cause
 * straight to Exception.
 */
using System;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    internal class ResultsFileMismatchException : Exception
    {
        public ResultsFileMismatchException() { }
        public ResultsFileMismatchException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        public ResultsFileMismatchException(string message, Exception innerException) : base(message, innerException) { }
    }
}
