using System;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The result of a step that combines other steps (declared in no file of the first commit; written from the
    /// results' step row, StepResultItem, which lets the user drill down into such a result's inner steps like a
    /// logical step's).
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class CombinationStepsResult : AutomationStepResult
    {
    }
}
