/*
 * Checks a tooltip's ShowEvent mode as a raw integer, requiring equality under Is and inequality
 * under IsNot. The expected integer sits in expectedValue behind the data-driven ShowEvent
 * property. ShowEventMode turns it into a ToolTipShowEvent name that only Description uses. Verify
 * reads the live integer from RadToolTipHtmlControl.ShowEvent, and ToCode emits the same
 * comparison against that property.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Validates the RadToolTip.ShowEvent
    /// </summary>
    [Serializable]
    [RuleEditor("ToolTip Show Event", typeof(ToolTipShowEventVerificationDescriptor))]
    [DataContract(Name="ToolTipShowEventVerificationDescriptor")]
    public class ToolTipShowEventVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields (1)

        // The expected value

        private int expectedValue;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the ToolTipShowEventVerificationDescriptor class.
        /// </summary>
        public ToolTipShowEventVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ToolTipShowEventVerificationDescriptor class.
        /// </summary>
        /// <param name="radToolTip">The RadToolTip</param>
        /// <param name="expected">The expected value</param>
        public ToolTipShowEventVerificationDescriptor(Element radToolTip, int expected)
            : base(radToolTip)
        {
            // Written to the field directly, so construction raises no property change.
            this.expectedValue = expected;

            // Add custom controls targeted
            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(RadToolTipHtmlControl));
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// The expected ShowEvent value
        /// </summary>
        [DataDriven]
        [Description("ShowEvent Mode of ToolTip.")]
        [Category("Behavior")]
        [DataMember(Name="ShowEvent")]
        public int ShowEvent
        {
            get { return expectedValue; }
            set { expectedValue = value;
            OnPropertyChanged("ShowEvent");
            }
        }

        /// <summary>
        /// Get ShowEvent
        /// </summary>
        protected ToolTipShowEvent ShowEventMode
        {
            get
            {
                // The exact values 2, 4 and 8 map to OnClick, OnRightClick and OnFocus. Every
                // other value, such as 0, 1 or 6, is reported as OnMouseOver.
                switch (expectedValue)
                {
                    case 0x02:
                        {
                            return ToolTipShowEvent.OnClick;
                        }
                    case 0x04:
                        {
                            return ToolTipShowEvent.OnRightClick;
                        }
                    case 0x08:
                        {
                            return ToolTipShowEvent.OnFocus;
                        }
                }

                return ToolTipShowEvent.OnMouseOver;
            }
        }

        /// <summary>
        /// Gets a short desctiption of the rule
        /// </summary>
        protected override string Description
        {
            get
            {
                // The number is not quoted here: Is with 4 yields " ShowEvent is 4(OnRightClick)."
                return string.Format(" ShowEvent {0} {1}({2}).",
                                     ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"), ShowEvent,
                                     ShowEventMode);
            }
        }

        #endregion Properties

        #region Methods (4)

        // Public Methods (3) 

        /// <summary>
        /// Gets the quick Tasks
        /// </summary>
        /// <returns>All possible Quick Tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Returns a single ToolTipShowEventQuickTask, created fresh on each call.
            return
                new IQuickTask[]
				{
					new ToolTipShowEventQuickTask()
				};
        }

        /// <summary>
        /// Verify
        /// </summary>
        /// <param name="targetBrowser">the browser</param>
        public override void Verify(Browser targetBrowser)
        {
            RadToolTipHtmlControl ctrl = ControlElement.As<RadToolTipHtmlControl>();
            int actualValue = ctrl.ShowEvent;
            // Read once, so the comparison and the failure text agree.
            int expectedLocalValue = ShowEvent;

            // Only the integers are compared. An expected 3 against an actual 3 passes under Is,
            // though the description names it OnMouseOver.
            if ((IsOrIsNot == SimpleBooleanLogic.Is && actualValue != expectedLocalValue) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && actualValue == expectedLocalValue))
            {
                string message = "RadToolTip: Show event verification failed";
                // An IsNot failure reports the expected text as "not " plus the number, for
                // example "not 2", beside the actual value.
                string expectedText = (IsOrIsNot == SimpleBooleanLogic.Is) ? expectedLocalValue.ToString() : "not " + expectedLocalValue;
                throw new VerificationException(targetBrowser, this, message, expectedText, actualValue.ToString());
            }
        }

		/// <summary>
		/// Create the actual code that performs this verification
		/// </summary>
		/// <returns>Generated code</returns>
		public override void ToCode()
		{
			base.ToCode();

			string message = "RadToolTip: ShowEvent verification failed";
			// Passes the property name ShowEvent, the raw integer and true for Is, so the
			// generated check reads the same property that Verify does.
			this.ToCode(message,
				typeof(RadToolTipHtmlControl),
				"ShowEvent",
				ShowEvent,
				IsOrIsNot == SimpleBooleanLogic.Is);
		}
        #endregion Methods
    }
}
