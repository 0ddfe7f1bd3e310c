/*
 * Names three code actions on an automation step: go to, delete, generate.
 */
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.EventArguments
{
    internal enum AutomationStepCodeEventType
    {
        GotoCodedStep,
        DeleteStepCode,
        GenerateStepCode

    }
}
