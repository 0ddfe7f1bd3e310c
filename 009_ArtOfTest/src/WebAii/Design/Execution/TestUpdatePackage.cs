using System;
using System.Collections.Generic;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Collects pending fixes to element lookups and checks for one project.
    /// </summary>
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
            get => this.updates;
        }

        /// <summary>
        /// Must run before ApplyUpdate; an update whose test or step is not initialized only
        /// records an error message.
        /// </summary>
        public void Initialize(ArtOfTest.WebAii.Design.ProjectModel.Project project)
        {
            foreach (UpdateInfo info in updates)
            {
                info.InitializeTestAndStep(project);
            }
        }
    }

    [Serializable]
    public class FindExpressionUpdateInfo : UpdateInfo
    {
        private int elementIndex;

        private Common.Design.ProjectModel.Elements.FindExpressionElement newExpression;
        /// <summary>
        /// elementIndex is a position in the step's ElementDescriptors, in enumeration order.
        /// </summary>
        public FindExpressionUpdateInfo(int elementIndex, Guid testId, int stepOrder, Common.Design.ProjectModel.Elements.FindExpressionElement newExpression)
            : base(testId, stepOrder)
        {
            this.elementIndex = elementIndex;
            this.newExpression = newExpression;
        }

        public int ElementDescriptorIndex
        {
            get => this.elementIndex;
        }

        public Common.Design.ProjectModel.Elements.FindExpressionElement NewExpression
        {
            get => this.newExpression;
        }

        public override string UpdateTypeDescription
        {
            get => "Element Find Update";
        }

        public override void ApplyUpdate()
        {
            if (this.Initialized)
            {
                // The descriptors are copied to a list so the element can be picked by position.
                // An index outside that list throws ArgumentOutOfRangeException.
                ElementNode node = TargetTest.Project.Elements.Find(new List<System.Collections.Generic.KeyValuePair<string, ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor>>(TargetStep.AutoStep.ElementDescriptors)[ElementDescriptorIndex].Value.GetBranch());

                var element = node.GetLightElementFromNode();

                // load all other tests that use that element
                element.RelatedTestsPaths.ForEach(path => Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(path, true));

                System.Collections.Generic.List<ArtOfTest.Common.Design.Extensibility.Descriptors.ElementDescriptor> oldValues;
                
                DiagnosticsHelper.UpdateFindExpressionForElement(
                    node, this.newExpression, null, out oldValues, false, "", null, null, null, true, null);

                // ApplyError also holds the success text, so callers must check its value, not
                // only whether it is set.
                this.ApplyError = "Applied!";
            }
            else
            {
                this.ApplyError = "UpdateInfo not initialized!";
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

                // A custom description set by the user is kept; only a generated description is
                // replaced.
                if (String.IsNullOrEmpty(this.TargetStep.CustomDescription))
                {
                    this.TargetStep.Description = this.newDescriptor.FriendlyDescription;
                }

                // Raises the change notice after the step is updated so listeners see the new
                // values.
                this.TargetTest.OnTestChanged();

                this.ApplyError = "Applied!";
            }
            else
            {
                this.ApplyError = "UpdateInfo not initialized!";
            }
        }
    }
}
