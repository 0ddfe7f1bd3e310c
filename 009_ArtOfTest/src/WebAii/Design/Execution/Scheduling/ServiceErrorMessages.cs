namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    /// <summary>
    /// error messages emitted by various schedular services
    /// </summary>
    public static class ServiceErrorMessages
    {
        /// <summary>
        /// error message for service down
        /// </summary>
        public const string ERROR_END_POINT_NOT_FOUND = "Either the Scheduling Service is not running or the Url is incorrect";
    }
}
