using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;



namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Represent Quick Tasks for RadToolTip AutoCloseDelay property
    /// </summary>
    public class ToolTipAutoCloseDelayQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        /// <summary>
        /// Stored as a string because the control reports AutoCloseDelay as text; it is also passed
        /// unchanged to the descriptor.
        /// </summary>
        private string autoCloseDelay;

        #endregion Fields

        #region Properties (1)

        /// <summary>
        /// Returns the text displayed in the quick Actions and Asserts tree.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Example: a delay of 3000 gives " AutoCloseDelay is '3000'"; the leading space is
                // kept as it stands.
                return string.Format(" AutoCloseDelay is '{0}'", autoCloseDelay);
            }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        /// Gets the task
        /// </summary>
        /// <returns>descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            // The value captured in Initialize becomes the expected value of the new check.
            return new ToolTipAutoCloseDelayVerificationDescriptor(ControlElement, autoCloseDelay);
        }

        /// <summary>
        /// Initializes this class
        /// </summary>
        /// <param name="currentElement">element</param>
        /// <returns>success</returns>
        public override bool Initialize(Element currentElement)
        {
            // The base must record the element before ControlElement is used in GetTask.
            base.Initialize(currentElement);
            var htmlWrap = currentElement.As<RadToolTipHtmlControl>();
            // Reads the live tooltip once; later changes on the page are not reflected in this
            // task.
            autoCloseDelay = htmlWrap.AutoCloseDelay;
            // Always offered; there is no condition under which this tooltip task is refused.
            return true;
        }

        #endregion Methods
    }
}
