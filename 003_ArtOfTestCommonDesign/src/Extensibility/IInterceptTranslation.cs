/*
 * Hook that sees the step list and the current descriptor during translation and can ask, through
 * stopTranslation, for translation to stop.
 */
using System;

using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Design.Extensibility
{
    [CLSCompliant(false)]
    public interface IInterceptTranslation
    {
        void InterceptTranslation(AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation);
    }
}
