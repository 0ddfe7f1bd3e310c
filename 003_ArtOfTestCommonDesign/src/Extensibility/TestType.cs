namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Specifies the kind of application a test targets.
    /// </summary>
    public enum TestType
    {
        /// <summary>
        /// A web application.
        /// </summary>
        Web = 0,
        /// <summary>
        /// A WPF application.
        /// </summary>
        Wpf = 1,
        /// <summary>
        /// A load test.
        /// </summary>
        Load = 2,
        /// <summary>
        /// A manual test, whose steps a person carries out.
        /// </summary>
        Manual = 3,
    }
}
