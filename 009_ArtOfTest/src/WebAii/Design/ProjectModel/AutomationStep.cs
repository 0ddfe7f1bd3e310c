using System;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A step of a test: one automation descriptor (action, verification or logical step) with its
    /// description, order and state.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/3.0.0")]
    public class AutomationStep : AutomationStepBase
    {
        public AutomationStep()
        {
        }

        public AutomationStep(AutomationDescriptor autoStep, string description, Test test)
            : base(autoStep, description, test)
        {
        }

        public AutomationStep(AutomationDescriptor autoStep, string description, Test test, string imageKey)
            : base(autoStep, description, test, imageKey)
        {
        }

        /// <summary>
        /// A step read from an older (1.0.0) test file.
        /// </summary>
        internal AutomationStep(ArtOfTest.Common.Design.ProjectModel.BackwardsCompatibility.BackwardsCompatibleAutomationStepData data)
            : base(data)
        {
        }
    }
}
