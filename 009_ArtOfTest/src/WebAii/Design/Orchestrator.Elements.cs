using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The host's side of the element explorer: what a selected element shows in the other panes of the host (its
    /// properties, the steps its control supports, its highlight on the recording surface).
    /// </summary>
    public partial class Orchestrator
    {
        private TranslationManager stepsTranslationManager;

        /// <summary>
        /// Raised with the object whose properties the host's properties pane shows.
        /// </summary>
        public event EventHandler<GenericEventArgs<object>> ShowObjectProperties;

        /// <summary>
        /// Raised with the element and the kinds of steps its control supports (ElementDescriptorTypes), or with null
        /// when no element is selected: the step builder (ElementStepListPane) lists them.
        /// </summary>
        public event EventHandler<GenericEventArgs<object>> ListElementSteps;

        /// <summary>
        /// Raised with an element to highlight on the recording surface of the recorder of its technology.
        /// </summary>
        public event EventHandler<GenericEventArgs<ElementDescriptor>> ElementHighlightRequested;

        public void OnShowObjectProperties(object obj)
        {
            var handler = ShowObjectProperties;
            if (handler != null)
                handler(this, new GenericEventArgs<object>(obj));
        }

        /// <summary>
        /// Lists the action and verification steps that the enabled translators offer for the element's control type,
        /// with the test whose image store holds the element's image (null for none); a null element clears the list.
        /// </summary>
        public void ListStepsByElement(ElementDescriptor descriptor, Test imageSourceOwnerTest)
        {
            ElementDescriptorTypes types = null;
            if (descriptor != null)
            {
                if (stepsTranslationManager == null)
                    stepsTranslationManager = TranslationManager.CreateTranslationManager();

                types = new ElementDescriptorTypes
                {
                    ElementDescriptor = descriptor,
                    ImageSourceOwnerTest = imageSourceOwnerTest,
                    TechType = descriptor.TechnologyType,
                    DescriptorTypes = stepsTranslationManager.GetDescriptorsSupportingControl(descriptor.TechnologyType, descriptor.HtmlControlType)
                };
            }

            var handler = ListElementSteps;
            if (handler != null)
                handler(this, new GenericEventArgs<object>(types));
        }

        /// <summary>
        /// Merges the elements of the step (its descriptors' branches) into its project's elements tree, matching each
        /// branch against the tree's nodes from both sides unless told otherwise, so that an element the tree already
        /// holds is taken rather than added again.
        /// </summary>
        public void SmartMergeElements(AutomationStep step, bool compareBothSides = true)
        {
            if (step == null || step.OwnerTest == null || step.OwnerTest.Project == null || step.AutoStep == null)
                return;
            foreach (ElementDescriptor descriptor in step.AutoStep.ElementDescriptors.Values)
            {
                step.OwnerTest.Project.Elements.Merge(descriptor.GetBranch(), compareBothSides);
            }
        }

        public void HighlightElementOnSurface(ElementDescriptor descriptor)
        {
            var handler = ElementHighlightRequested;
            if (handler != null)
                handler(this, new GenericEventArgs<ElementDescriptor>(descriptor));
        }
    }
}
