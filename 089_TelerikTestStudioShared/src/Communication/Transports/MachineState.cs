namespace Telerik.TestStudio.Shared.Communication.Transports
{
    /// <summary>
    /// Numeric values follow declaration order; add new states at the end.
    /// </summary>
    public enum MachineState
    {
        Updating,
        Alive,
        Unreachable,
        Dead,
        NotReported,
        Removed,
        // the states the scheduling views tell apart besides (a machine that runs tests, one that failed, one whose
        // version differs from the server's)
        Busy,
        Faulted,
        OutOfSync
    }
}
