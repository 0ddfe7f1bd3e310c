/*
 * Message-only command failure; the GetProperty overload with a default value in AutomationObject
 * turns it into that default.
 */
using System;

namespace ArtOfTest.WebAii.Silverlight
{
    public class ExecuteSilverlightCommandException : Exception
    {
        public ExecuteSilverlightCommandException(string message)
            : base(message)
        {
        }
    }
}
