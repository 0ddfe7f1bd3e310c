namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// Used to describe the UnitTest Libary type. 
    /// NOTE: This has little bearing at design time but may in certain aspects during run time
    /// </summary>
    public enum UnitTestType
    {
        /// <summary>
        /// Indicates there is no Unit Test library specified yet for a project
        /// </summary>
        None = 0,
        /// <summary>
        /// Indicates that Visual Studio's UnitTest Framework is to be used
        /// </summary>
        VS = 1,
        /// <summary>
        /// Indicates that MbUnit is to be used(gallio specifically)
        /// </summary>
        MbUnit = 2, 
        /// <summary>
        /// Indicates that XUnit, the open source monster, is to be used.
        /// </summary>
        XUnit = 3,
        /// <summary>
        /// Indicates that NUnit is to be used.
        /// </summary>
        NUnit = 4
    }
}
