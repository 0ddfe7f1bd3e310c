namespace Telerik.TestStudio.Scheduling.WindowsService
{
    /// <summary>
    /// The state a machine row keeps in MachineDB.DBState (and Machine.DBState): an unregistered machine stays in
    /// the database, hidden, so that the results it published keep their machine; the parser's "Deleted" state of a
    /// machine (left out of a run read with OmitUnactiveMachines) is Unregistered.
    /// </summary>
    internal enum MachineState : short
    {
        Registered = 0,
        Unregistered = 1
    }
}
