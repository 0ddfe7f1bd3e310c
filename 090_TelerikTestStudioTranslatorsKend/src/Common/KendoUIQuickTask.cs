using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    /// <summary>
    /// KendoUIQuickTask is abstract class that defines basic tasks and methods for descriptors for KendoUI controls.
    /// </summary>
    public abstract class KendoUIQuickTask : IQuickTask
    {
        #region Private Members

        /// <summary>
        /// Set only by Initialize, so GetTask and DisplayMessage depend on Initialize running
        /// first.
        /// </summary>
        private Element element;
        private string prefix;

        #endregion

        #region Protected Members

        /// <summary>
        /// Text after the prefix in GetDisplayText, for example "Calendar: Footer text is Today".
        /// </summary>
        protected abstract string DisplayMessage { get; }

        /// <summary>
        /// The QuickTask verification descriptor.
        /// </summary>
        public abstract AutomationDescriptor GetTask();

        /// <summary>
        /// Quick Task kind. By default quick task is data-driven.
        /// </summary>
        public virtual QuickTaskRole Role { get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; } }

        /// <summary>
        /// A handle to current element.
        /// </summary>
        protected Element ControlElement
        {
            get { return element; }
            set { element = value; }
        }

        protected string CustomPrefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        #endregion

        #region Quick Task Methods

        /// <summary>
        /// Initializes the quick task for the given element.
        /// </summary>
        public virtual bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // The default prefix is the control namespace name worked out from the concrete quick
            // task type.
            return this.Initialize(currentElement, KendoUILocator.GetControlNamespaceName(this.GetType()));
        }

        public virtual bool Initialize(ArtOfTest.Common.ITargetElement currentElement, string name)
        {
            // The cast throws if the target is not a WebAii Element.
            ControlElement = (Element)currentElement;
            CustomPrefix = name;
            // The base version always accepts; subclasses return false to hide the task when there
            // is nothing to check.
            return true;
        }

        /// <summary>
        /// The QuickTask verification descriptor display text.
        /// </summary>
        /// <returns>Display text as string.</returns>
        public string GetDisplayText()
        {
            return CustomPrefix + ": " + DisplayMessage;
        }

        #endregion
    }
}
