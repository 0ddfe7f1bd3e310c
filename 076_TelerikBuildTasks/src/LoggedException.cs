/*
 * Wraps an exception, reusing its message and keeping it as InnerException.
 */
using System;

namespace Telerik.BuildTasks
{
    public class LoggedException : Exception
    {
        public LoggedException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }
}
