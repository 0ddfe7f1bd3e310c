using System;

namespace Telerik.TestStudio.Interfaces
{
    /// <summary>
    /// Work a trigger runs; ClientEvent lets callers observe it.
    /// </summary>
    public interface ITriggerAction
    {
        event EventHandler ClientEvent;
        void Run();
        /// <summary>
        /// Clients should ignore this method.
        /// </summary>
        void OnRegister(ITriggerDefinition owningTrigger);
    }
}
