using System;
using System.Collections.Generic;
using System.Drawing;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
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
        private readonly HashSet<TechnologyType> highlightingDisabled = new HashSet<TechnologyType>();
        private readonly List<INodeData> elementsForMapping = new List<INodeData>();

        /// <summary>
        /// Raised with the test that the host's designer shows after ActiveTest changed (null when it shows none).
        /// </summary>
        public event EventHandler<EventArguments.TestChangedEventArgs> ActiveTestChanged;

        /// <summary>
        /// Whether a recorder is connecting to its browser or application: until it is connected, the commands that
        /// work on the active recorder's host (locate, validate, load a page) wait.
        /// </summary>
        public bool IsConnectingRecorder { get; set; }

        private void OnActiveTestChanged(object newTest)
        {
            var handler = ActiveTestChanged;
            if (handler != null)
                handler(this, new EventArguments.TestChangedEventArgs(newTest));
        }

        /// <summary>
        /// Turns the highlighting of the elements of a technology on the recording surface on or off (on at start):
        /// while off, HighlightElementOnSurface shows none of its elements.
        /// </summary>
        public void EnableHighlighting(TechnologyType technology, bool enable)
        {
            if (enable)
                highlightingDisabled.Remove(technology);
            else
                highlightingDisabled.Add(technology);
        }

        /// <summary>
        /// Keeps an element that no step owns in the active test (its independent elements) and in the project's elements
        /// tree; the location is where the element was on the screen (the element explorer's placeholders have none).
        /// Without an active test of the project's model nothing is added.
        /// </summary>
        public void AddIndependentElement(ElementDescriptor descriptor, Rectangle location)
        {
            var test = ActiveTest as Test;
            if (descriptor == null || test == null)
                return;
            descriptor.OwnerTest = test;
            descriptor.IsIndependent = true;
            if (!test.IndependentDescriptors.Contains(descriptor))
                test.IndependentDescriptors.Add(descriptor);
            if (Project != null)
                Project.Elements.Merge(descriptor.GetBranch());
            test.OnTestChanged();
        }

        /// <summary>
        /// Queues placeholder elements to be mapped to real ones on the next mapping (StartMapping).
        /// </summary>
        public void AddElementsForMapping(List<INodeData> elements)
        {
            foreach (var element in elements)
            {
                if (element != null && !elementsForMapping.Contains(element))
                    elementsForMapping.Add(element);
            }
        }

        /// <summary>
        /// Maps the queued placeholder elements: asks for the page or the application to map them in (StartMappingControl)
        /// and opens it in the recorder; Cancel maps nothing.
        /// </summary>
        public void StartMapping()
        {
            var mapping = new UI.StartMappingControl();
            if (Telerik.TestStudio.BaseUI.UI.ModalWindow.Show(mapping) != System.Windows.Forms.DialogResult.OK)
                return;
            if (mapping.ViewModel.MappingModeIndex == 0)
                LoadPage(new PageUri(new Uri(mapping.ViewModel.SelectedUrlHTTPBased), null));
            else
                LoadApplication(mapping.ViewModel.SelectedApp);
        }

        /// <summary>
        /// Opens the page in the recorder's browser (a new browser when it has none).
        /// </summary>
        public void LoadPage(PageUri page)
        {
            if (page == null || Recorder == null || Recorder.Manager == null)
                return;
            if (Recorder.Manager.ActiveBrowser == null)
                Recorder.Manager.LaunchNewBrowser();
            Recorder.Manager.ActiveBrowser.NavigateTo(page.EntireUrl);
        }

        /// <summary>
        /// Starts the WPF application in the recorder's manager, to record or map its elements.
        /// </summary>
        public void LoadApplication(string executablePath)
        {
            if (string.IsNullOrEmpty(executablePath) || Recorder == null || Recorder.Manager == null)
                return;
            Recorder.Manager.LaunchNewApplication(executablePath);
        }

        /// <summary>
        /// Takes an element out of the mapping queue (it was mapped or deleted).
        /// </summary>
        public void RemoveMappedElement(INodeData element)
        {
            elementsForMapping.Remove(element);
        }

        /// <summary>
        /// Raised with the object whose properties the host's properties pane shows.
        /// </summary>
        public event EventHandler<GenericEventArgs<object>> ShowObjectProperties;

        /// <summary>
        /// Raised with the element and the kinds of steps its control supports (ElementDescriptorTypes), or with null
        /// when no element is selected: the step builder (ElementStepListPane) lists them.
        /// </summary>
        public event EventHandler<GenericEventArgs<object>> ListElementSteps;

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

        /// <summary>
        /// Highlights the element on the recording surface of the recorder connected to a host of the element's
        /// technology; with no connected host nothing is shown.
        /// </summary>
        public void HighlightElementOnSurface(ElementDescriptor descriptor)
        {
            if (descriptor == null || highlightingDisabled.Contains(descriptor.TechnologyType))
                return;
            UI.RecordingSurface.IHtmlRecorderHostEventCallbacks caller = GetConnectedCaller(GetRecorderWindowManagerFromTechnology(descriptor.TechnologyType));
            if (caller != null)
                caller.HighlightOnSurface(descriptor);
        }
    }
}
