using System.Diagnostics;

namespace ArtOfTest.WebAii.Messaging.Http
{
    internal class Diags
    {
        /// <summary>
        /// returns the line number of where the messaging calls are being called from
        /// </summary>
        public static int LineNumber
        {
            get
            {
                // Stack trace
                StackTrace st = new StackTrace(1, true);

                // Frame
                StackFrame sf = st.GetFrame(0);

                // Returns 0 when no line information could be read for the caller.
                return sf.GetFileLineNumber();
            }
        }

        /// <summary>
        /// returns the file name of where the messaging calls are being called from
        /// </summary>
        public static string Filename
        {
            get
            {
                // Stack trace
                StackTrace st = new StackTrace(1, true);

                // Frame
                StackFrame sf = st.GetFrame(0);

                // Returns null when no symbol file is available for the caller.
                return sf.GetFileName();
            }
        }
    }
}
