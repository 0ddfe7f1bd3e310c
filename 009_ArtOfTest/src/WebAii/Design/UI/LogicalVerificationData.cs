/*
 * Groups a verification step and a logical step, each as StepData, with the VerificationDescriptor
 * kept as the old descriptor; the constructor copies the three arguments into public fields.
 */
using System.Windows;

using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design;

namespace ArtOfTest.WebAii.Design.UI
{    
    public class LogicalVerificationData
    {
        public StepData Verification, Logical;
        public VerificationDescriptor OldDescriptor;
        public LogicalVerificationData(StepData verification, StepData logical, VerificationDescriptor oldDescriptor)
        {
            Verification = verification;
            Logical = logical;
            OldDescriptor = oldDescriptor;
        }
    }
}
