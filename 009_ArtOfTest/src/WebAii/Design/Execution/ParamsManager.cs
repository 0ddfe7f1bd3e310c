namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The test parameters of the runs on one thread (ExecutionContext.Params, shared by every
    /// context on the thread and replaced through ExecutionContext.SetParamManager). No caller
    /// in the repository reads a member of it, so it has none.
    /// </summary>
    public class ParamsManager
    {
    }
}
