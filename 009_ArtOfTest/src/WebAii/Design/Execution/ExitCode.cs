namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Exit codes of a command-line run (CommandLineRunner). The runner program returns 1 for an
    /// unexpected exception, 2 when it shows help and 3 for bad arguments itself, so none of those
    /// values is used here. As with RunExitCode, codes of 10 and above mean nothing was run because
    /// the test or list is missing.
    /// </summary>
    public enum ExitCode
    {
        AllPassed = 0,
        HasFails = 4,
        RunTimeError = 5,
        CompileError = 6,
        ExcludedFiles = 7,
        MissingTestOrList = 12,
        ListMissing = 13
    }
}
