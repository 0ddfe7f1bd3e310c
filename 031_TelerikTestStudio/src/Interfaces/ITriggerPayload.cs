namespace Telerik.TestStudio.Interfaces
{
    /// <summary>
    /// Data offered to the triggers by ITriggerSystem.CheckTriggers; each trigger names the
    /// payload type it accepts through ITriggerDefinition.PayloadType.
    /// </summary>
    public interface ITriggerPayload
    {
    }
}
