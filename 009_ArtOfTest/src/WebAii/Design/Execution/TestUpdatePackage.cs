/*
 * Collects pending updates to tests and applies them. A package gathers UpdateInfo items,
 * Initialize binds each one to its test and step in a given project, and each item's ApplyUpdate
 * then changes that step. VerificationUpdateInfo replaces a step's verification descriptor.
 * Initialize must run before ApplyUpdate, because an uninitialized item only records an error
 * message.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

namespace ArtOfTest.WebAii.Design.Execution
{
    [Serializable]
    public class TestUpdatePackage
    {
        private List<UpdateInfo> updates;
        public TestUpdatePackage()
        {
            this.updates = new List<UpdateInfo>();
        }

        public void AddUpdate(UpdateInfo findUpdate)
        {
            updates.Add(findUpdate);
        }

        public IList<UpdateInfo> Updates
        {
            // Returns the live list, not a copy, so changes made through it alter the package.
            get => this.updates;
        }

        public void Initialize(ArtOfTest.WebAii.Design.ProjectModel.Project project)
        {
            foreach (UpdateInfo info in updates)
            {
                // Each update resolves its own test and step from the project; ApplyUpdate depends
                // on this having run.
                info.InitializeTestAndStep(project);
            }
        }
    }

    [Serializable]
    public class VerificationUpdateInfo : UpdateInfo
    {
        private Common.Design.Extensibility.Descriptors.VerificationDescriptor newDescriptor;
        public VerificationUpdateInfo(Guid testId, int stepOrder, Common.Design.Extensibility.Descriptors.VerificationDescriptor descriptor)
            : base(testId, stepOrder)
        {
            this.newDescriptor = descriptor;
        }

        public Common.Design.Extensibility.Descriptors.VerificationDescriptor NewDescriptor
        {
            get => this.newDescriptor;
        }

        public override string UpdateTypeDescription
        {
            get => "Verification Update";
        }

        public override void ApplyUpdate()
        {
            if (this.Initialized)
            {
                this.TargetStep.AutoStep = this.newDescriptor;

                // A user-written custom description is kept, and only the generated description
                // follows the new descriptor.
                if (String.IsNullOrEmpty(this.TargetStep.CustomDescription))
                {
                    this.TargetStep.Description = this.newDescriptor.FriendlyDescription;
                }

                // Notifies listeners that the test changed, after both edits are made.
                this.TargetTest.OnTestChanged();

                // ApplyError doubles as a status message and holds "Applied!" on success.
                this.ApplyError = "Applied!";
            }
            else
            {
                this.ApplyError = "UpdateInfo not initialized!";
            }
        }
    }
}
