/*
 * Checks a scheduler's selected view against an expected ViewNavigationType, for equality under Is
 * or inequality under IsNot. The expected view is kept in selectedView and exposed as the
 * data-driven View property. Verify reads the live view through RadSchedulerHtmlControl, and
 * ToCode emits the same comparison against the SelectedView property.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Drawing.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Validates the current view mode
    /// </summary>
    [Serializable]
    [DataContract(Name="SelectedViewVerificationDescriptor")]
    public class SelectedViewVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Verifies the current view
        /// </summary>
        /// <param name="scheduler"></param>
        /// <param name="view"></param>
        public SelectedViewVerificationDescriptor(Element scheduler, ViewNavigationType view)
            : base(scheduler)
        {
            selectedView = view;
            // Registers RadSchedulerHtmlControl for this descriptor's control name, the same
            // wrapper that Verify converts the element to.
            this.TargetsCustomControlTypes.Add(ControlName,
                typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// The expected view stays at the enum's default value until View is set.
        /// </summary>
        public SelectedViewVerificationDescriptor()
        {
        }

        private ViewNavigationType selectedView;

        /// <summary>
        /// Gets or sets the enum value to verify
        /// </summary>
        [Category("Behavior")]
        [Description("The scheduler view to verify.")]
        [DataDriven]
        [DataMember]
        public ViewNavigationType View
        {
            get { return selectedView; }
            set { selectedView = value;
            // The change notification is raised only from this setter; the constructor writes the
            // field directly.
            OnPropertyChanged("View");
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("current view {0} '{1}'", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", selectedView.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {new SelectedViewQuickTask()};
        }

        public override void Verify(Browser targetBrowser)
        {  
            RadSchedulerHtmlControl ctrl = this.ControlElement.As<RadSchedulerHtmlControl>();
            ViewNavigationType actualCurrentView = ctrl.SelectedView;


            // Fails when Is is chosen and the views differ, or IsNot is chosen and they match. For
            // example, IsNot with View TimelineView while the scheduler shows TimelineView throws
            // with expected text "not TimelineView".
            if ((IsOrIsNot == SimpleBooleanLogic.Is && actualCurrentView != View) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && actualCurrentView == View))
            {
                string expectedText = (IsOrIsNot == SimpleBooleanLogic.Is) ? View.ToString() : "not " + View;
                throw new VerificationException(targetBrowser, this, string.Format("Scheduler selected view verification failed"), expectedText, actualCurrentView.ToString());
            }
        }

		/// <summary>
		/// Create the actual code that performs this verification
		/// </summary>
		/// <returns>Generated code</returns>
		public override void ToCode()
		{
			base.ToCode();

			string message = "Scheduler selected view verification failed";
			// Passes the property name SelectedView, the expected view and true for an Is
			// comparison, so the generated check reads the same property that Verify does.
			this.ToCode(message,
				typeof(RadSchedulerHtmlControl),
                "SelectedView",
				 View,
				IsOrIsNot == SimpleBooleanLogic.Is);
		}
    }
}
