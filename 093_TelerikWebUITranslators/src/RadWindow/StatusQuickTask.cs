using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// QuickTask for getting window's status.
    /// </summary>
    public class StatusQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        string status;

        #endregion Fields 

        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        /// Initializes the state of the control.
        /// </summary>
        /// <param name="currentElement">The current RadControl's HTML element.</param>
        public override bool Initialize(Element currentElement)
        {
            // The base call runs first so that ControlElement and the prefix are set before
            // GetTask uses them.
            base.Initialize(currentElement);
            RadWindowHtmlControl window = currentElement.As<RadWindowHtmlControl>();
            // The status is captured once, here. GetTask and the display text use this snapshot as
            // the expected value rather than a fresh read.
            status = window.Status;

            // The task is always offered, even when the status is empty.
            return true;
        }

        /// <summary>
        /// Gets the verification descriptor on selecting the quicktask.
        /// </summary>
        /// <returns>Descriptor type.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new StatusVerificationDescriptor(ControlElement, status);
        }

        #endregion Methods 

        #region Properties (1)

        /// <summary>
        /// Gets the quick task display text.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // A null status and an empty status both show as "status is empty.".
                if (!string.IsNullOrEmpty(status))
                {
                    return string.Format("status is '{0}'.", status);
                }
                else
                {
                    return "status is empty.";
                }
            }
        }

        #endregion Properties 
    }
}
