using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators.RadToolBar;
using Telerik.Web.UI.Translators.RadSplitter;

namespace Telerik.Web.UI.Translators.RadToolBar
{
    /// <summary>
    /// Describes an action that checks whether toolbar is horizontal or vertical.
    /// </summary>
    [DataContract(Name = "ToolBarOrientationVerificationDescriptor")]
    [Serializable]
    public class ToolBarOrientationVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Holds 0 for horizontal and 1 for vertical; any other value is treated as vertical in
        /// Description.
        /// </summary>
        private int orientation;

        /// <summary>
        /// Default constructor of ToolBarOrientationVerificationDescriptor
        /// </summary>
        public ToolBarOrientationVerificationDescriptor()
        {
        }

        /// <summary>
        /// Constructor of ToolBarOrientationVerificationDescriptor
        /// </summary>
        /// <param name="toolBarElement">the toolbar element passed in this verification descriptor</param>
        /// <param name="orientation">toolbar orientation</param>
        public ToolBarOrientationVerificationDescriptor(Element toolBarElement, int orientation)
            : base(toolBarElement)
        {
            this.orientation = orientation;

            // Registers the toolbar control type under ControlName so generated code can cast the
            // element to it.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarHtmlControl));
        }

        /// <summary>
        /// Gets or sets the orientation of the ToolBar: 
        /// 0 for Horizontal and 1 for Vertical orientation.
        /// </summary>
        [Description("Get or set the ToolBar orientation to validate: 0 for Horizontal and 1 for Vertical orientation.")]
        [Category("Behavior")]
        [DataMember(Name = "Orientation")]
        [DataDriven]
        public int Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                OnPropertyChanged("Orientation");
            }
        }

        /// <summary>
        /// Gets a short description of this VerificationDescriptor for documentation.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Any non-zero orientation prints as 'Vertical', so a value of 2 would read as
                // vertical here while Verify compares the raw number.
                return String.Format("orientation {0} '{1}'", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", Orientation == 0 ? "Horizontal" : "Vertical");
            }
        }
        /// <summary>
        /// Executes the verification.
        /// </summary>
        /// <param name="targetBrowser">Target browser instance.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadToolBarHtmlControl control = ControlElement.As<RadToolBarHtmlControl>();

            int actualOrientation = control.Orientation;

            // In "is not" mode the check fails on equality; for example, expected 0 with actual 0
            // throws, and actual 1 passes.
            if (IsOrIsNot == SimpleBooleanLogic.Is ? actualOrientation != Orientation : actualOrientation == Orientation)
            {
                // For "is not" the expected text is prefixed, e.g. "not 1", so the failure message
                // shows the negated expectation.
                string expected = IsOrIsNot == SimpleBooleanLogic.Is ? Orientation.ToString() : "not " + Orientation;

                throw new VerificationException(targetBrowser, this, String.Format("ToolBar orientation verification failed"),
                    expected, actualOrientation.ToString());
            }
        }

        /// <summary>
        /// This method is used for code generation. The output code string will be added in the test case.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            string message = "ToolBar orientation verification failed";
            // Generated code asserts the same Orientation property with the same is/is-not sense
            // as Verify.
            ToCode(message, typeof(RadToolBarHtmlControl), "Orientation", Orientation, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        
        /// <summary>
        /// Returns an array of quick tasks for this verification or null if there is no quick task for this verification.
        /// </summary>
        /// <returns>An array of quick tasks for this verification or null if there is no quick task for this verification</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolBarOrientationQuickTask() };
        }
    }
}
