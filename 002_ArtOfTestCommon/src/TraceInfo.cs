/*
 * Writes timestamped diagnostic lines through System.Diagnostics.Trace and keeps two pieces of
 * shared static state. One is a stack of function names that StartFunctionScope pushes and
 * EndFunctionScope pops. The other is one stopwatch that StartTimer restarts and RecordTime stops
 * and reports. The static constructor logs the assembly name and OS version once, before the first
 * member call runs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using ArtOfTest.Common;
using System;


namespace ArtOfTest.Common
{
    /// <summary>
    /// static class containing tracing and debugging related items
    /// </summary>

    public static class TraceInfo
    {
        static Stopwatch _activeStopWatch;
        static string _functionInScope;
        /// <summary>
        /// Names in call-nesting order; EndFunctionScope reports whichever one was pushed last.
        /// </summary>
        static Stack<string> s_functionInScopeStack;

        static TraceInfo()
        {
            s_functionInScopeStack = new Stack<string>();
            Trace("Using: " + Assembly.GetExecutingAssembly().FullName);
            Trace("OS: " + Environment.OSVersion.ToString());

            _functionInScope = "";
            _activeStopWatch = new Stopwatch();

        }

        public static void StartFunctionScope(string functionName)
        {
            string newName = functionName;
            s_functionInScopeStack.Push(newName);
            Trace("------- Function Start '" + functionName + "' -------"); 
        }

        public static void StartTimer()
        {
            // Reset comes before Start so the reading covers only this interval rather than adding
            // to earlier ones.
            _activeStopWatch.Reset();
            _activeStopWatch.Start();
        }

        public static void RecordTime(string message)
        {
            // Stopping freezes the reading, so 120 ms after StartTimer this logs 120 msec, and a
            // second call without StartTimer logs the same value again.
            _activeStopWatch.Stop();
            Trace("Elapsed time '" + _activeStopWatch.ElapsedMilliseconds.ToString() + "' msec for '" + message + "'");
        }

        public static void EndFunctionScope()
        {
            string funcName = string.Empty;
            try
            {
                // Pop throws on an empty stack; the catch lets an unmatched end still log, with an
                // empty name.
                funcName = s_functionInScopeStack.Pop();
            }
            catch (InvalidOperationException)
            {
            }

            Trace("------- Function End '" + funcName + "' -------");
        }

        public static void Trace(string message)
        {
            // The short time form holds hours and minutes only, in the current culture.
            string output = string.Format("[{0}] - {1}", DateTime.Now.ToShortTimeString(), message);
            System.Diagnostics.Trace.WriteLine(output);
        }

        public static void TraceReturnValue(object returnValue, string functionName)
        {
            if (returnValue == null)
                Trace("Function '" + functionName + "' returned null");
            else
                Trace("Function '" + functionName + "' returned '" + returnValue.ToString() + "'");
        }

        public static void TraceNullOrNot(object o, string objName)
        {
            if (o == null)
                Trace(objName + " is null");
            else
                Trace(objName + " is not null");
        }

        public static void TraceException(Exception ex, string message)
        {
            Trace(message);

            Trace("Exception Details:");
            Trace("------------------");
            Trace(ex.ToString());
        }
    }
}
