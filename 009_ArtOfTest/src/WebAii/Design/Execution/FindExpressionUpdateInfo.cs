using System;
using System.Collections.Generic;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

namespace ArtOfTest.WebAii.Design.Execution
{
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
                element.GetTestsPathsForLightNode().ForEach(path => Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(path, true));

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
}
