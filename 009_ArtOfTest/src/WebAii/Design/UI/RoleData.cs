/*
 * Value type pairing a StepData, held in the field named ViewIndices, with a new and an old
 * VerificationDescriptorRole; copying the struct copies these three fields.
 */
using System.Windows;

using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;

namespace ArtOfTest.WebAii.Design.UI
{
    public struct RoleData
    {
        public StepData ViewIndices;
        public VerificationDescriptorRole NewRole, OldRole;
        public RoleData(StepData viewIndices, VerificationDescriptorRole newRole, VerificationDescriptorRole oldRole)
        {
            ViewIndices = viewIndices;
            NewRole = newRole;
            OldRole = oldRole;
        }
    }
}
