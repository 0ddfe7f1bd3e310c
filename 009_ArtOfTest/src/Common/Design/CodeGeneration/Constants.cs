namespace ArtOfTest.Common.Design.CodeGeneration
{
    /// <summary>
    /// This class will provide a single location for resusable constants during code
    /// generation.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// This constant will hold the component name value to be used with TraceInfo.Error when exceptions occur.
        /// </summary>
        public static readonly string ComponentName = "CodeGeneration";
    }
}
