namespace Telerik.TestStudio.Shared.Communication.Exceptions.Enums
{
    /// <summary>
    /// Status codes the services answer with for their own errors. Each ServiceExecutionException
    /// names one, and StatusCodeToExceptionMapper turns a response with that code back into the
    /// exception, so every value must be unique.
    /// </summary>
    public enum HttpCustomStatusCode
    {
        TestRunFailed = 550,
        NoDronesRegistered = 551,
        StorageNotReachable = 552,
        EndPointNotImplemented = 553,
        SourceControlNotReachable = 554,
    }
}
