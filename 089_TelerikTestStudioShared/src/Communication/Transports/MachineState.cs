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
        Removed
    }
}
