namespace ArtOfTest.Common.Design.Logging
{
    /// <summary>
    /// Where the design-time model reports errors it handles itself: they go to the trace log's Error category.
    /// </summary>
    public static class LogProvider
    {
        public static void LogError(string component, string function, string message)
        {
            TraceInfo.Error.WriteLine("{0}.{1}: {2}", component, function, message);
        }
    }
}
