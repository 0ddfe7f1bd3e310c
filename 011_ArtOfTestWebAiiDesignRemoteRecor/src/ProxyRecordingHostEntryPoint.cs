namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    /// <summary>
    /// This entry point should only be used for quick/local testing 
    /// and debugging. This is because unmanaged code cannot communicate
    /// properly with this managed code since it is a dummy implementation.
    /// The RecorderHost in the Execution should be used instead.
    /// </summary>
    public static class ProxyRecordingHostEntryPoint
    {
        #region Fields

        /// <summary>
        /// The debug form is created once, in the static initializer, and every Connect reuses it.
        /// </summary>
        private static DebugOuput debugOutput = new DebugOuput();
        private static ProxyRecordingHost instance;

        #endregion Fields

        #region Methods

        /// <summary>
        /// The HWND string is ignored. Each call replaces the previous proxy host, while older
        /// trace listeners remain registered. Always returns 0.
        /// </summary>
        public static int Connect(string hwndString)
        {
            instance = new ProxyRecordingHost(debugOutput);
            return 0;
        }

        #endregion Methods
    }
}
