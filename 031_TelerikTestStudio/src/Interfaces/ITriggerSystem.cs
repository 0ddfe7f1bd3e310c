namespace Telerik.TestStudio.Interfaces
{
    /// <summary>
    /// Holds the registered triggers and offers each payload to them.
    /// </summary>
    public interface ITriggerSystem
    {
        void RegisterTrigger(ITriggerDefinition trigger);
        /// <returns>returns true if a trigger wanted to suppress exceptions</returns>
        bool CheckTriggers(ITriggerPayload payload);
    }
}
