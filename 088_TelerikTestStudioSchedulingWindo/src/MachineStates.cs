namespace Telerik.TestStudio.Scheduling.WindowsService
{
    /// <summary>
    /// The state a machine row keeps in MachineDB.DBState (and Machine.DBState): an unregistered machine stays in
    /// the database, hidden, so that the results it published keep their machine.
    /// </summary>
    internal enum MachineState : short
    {
        Registered = 0,
        Unregistered = 1
    }

    /// <summary>
    /// The state of a stored row as the parser reads it: Deleted is the hidden state of an unregistered machine,
    /// which a run read for dispatch leaves out.
    /// </summary>
    internal enum ModelState : short
    {
        Deleted = MachineState.Unregistered
    }
}
