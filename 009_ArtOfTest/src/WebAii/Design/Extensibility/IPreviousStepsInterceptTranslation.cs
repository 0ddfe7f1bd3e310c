using System.Collections.Generic;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// This inteface extends IInterceptTranslation
    /// by adding a PreviousSteps property
    /// </summary>
    public interface IPreviousStepsInterceptTranslation : IInterceptTranslation
    {
        /// <summary>
        /// Holds all automation steps leading up to the Intercepted step.
        /// (Useful when needing to make an action based on a previous step)
        /// </summary>
        IEnumerable<AutomationStepBase> PreviousSteps { get; set;}
    }
}
