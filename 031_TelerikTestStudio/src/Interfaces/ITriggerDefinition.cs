using System;
using System.Collections.Generic;

namespace Telerik.TestStudio.Interfaces
{
    /// <summary>
    /// Common identity for plugins: a stable Guid plus a display name.
    /// </summary>
    public interface ITestStudioPluginBase
    {
        Guid Id { get; }
        string FriendlyName { get; }
    }

    public interface ITriggerDefinition
    {
        /// <summary>
        /// The payload type this trigger accepts from CheckTriggers.
        /// </summary>
        Type PayloadType { get; }
        /// <summary>
        /// Clients should ignore this method.
        /// </summary>
        void RegisterAction(ITriggerAction action);
        /// <summary>
        /// Clients should ignore this method.
        /// </summary>
        void OnRegister(ITriggerSystem owningTriggerSystem);
        /// <summary>
        /// Actions registered to this trigger, which it may run when it fires.
        /// </summary>
        List<ITriggerAction> TriggerActions { get; }
        /// <summary>
        /// Returns true when the trigger wants the surrounding exception suppressed, feeding the
        /// result of CheckTriggers.
        /// </summary>
        bool Execute(ITriggerPayload payload);
    }
}
