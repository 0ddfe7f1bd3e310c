/*
 * Checks a tooltip's HideEvent mode as a raw integer against an expected value under Is or IsNot
 * logic. The integer lives in expectedValue and is exposed as the data-driven HideEvent property.
 * HideEventMode maps it to a ToolTipHideEvent name, which only the description uses. Verify reads
 * the live value through RadToolTipHtmlControl.HideEvent, and ToCode emits the equivalent check
 * against that property.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Validates the RadToolTip.HideEvent
    /// </summary>
    [Serializable]
    [RuleEditor("ToolTip Hide Event", typeof(ToolTipHideEventVerificationDescriptor))]
    [DataContract(Name = "ToolTipHideEventVerificationDescriptor")]
    public class ToolTipHideEventVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields (1)

        // The expected value

        private int expectedValue;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the ToolTipHideEventVerificationDescriptor class.
        /// </summary>
        public ToolTipHideEventVerificationDescriptor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ToolTipHideEventVerificationDescriptor class.
        /// </summary>
        /// <param name="radToolTip">The RadToolTip</param>
        /// <param name="expected">The expected value</param>
        public ToolTipHideEventVerificationDescriptor(Element radToolTip, int expected)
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
        /// The expected HideEvent value
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [Description("HideEvent Mode of ToolTip.")]
        [DataMember(Name="HideEvent")]
        public int HideEvent
        {
            get { return expectedValue; }
            set { expectedValue = value;
            // Notifies under the name HideEvent, matching both the property and its DataMember
            // name.
            OnPropertyChanged("HideEvent");
            }
        }

        /// <summary>
        /// Get HideEvent
        /// </summary>
        protected ToolTipHideEvent HideEventMode
        {
            get
            {
                // Only the exact values 2, 4, 8 and 16 get their own names. Any other integer,
                // including zero or a combination such as 6, falls through to Default.
                switch (expectedValue)
                {

                    case 2:
                        {
                            return ToolTipHideEvent.LeaveToolTip;
                        }
                    case 4:
                        {
                            return ToolTipHideEvent.ManualClose;
                        }
                    case 8:
                        {
                            return ToolTipHideEvent.LeaveTargetAndToolTip;
                        }
                    case 16:
                        {
                            return ToolTipHideEvent.FromCode;
                        }
                }

                return ToolTipHideEvent.Default;
            }
        }

        /// <summary>
        /// Gets a short desctiption of the rule
        /// </summary>
        protected override string Description
        {
            get
            {

                // With Is and a value of 8, this gives " HideEvent is '8'(LeaveTargetAndToolTip)."
                // The leading space is part of the text.
                return string.Format(" HideEvent {0} '{1}'({2}).", ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"), HideEvent.ToString(), HideEventMode.ToString());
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
            return
                new IQuickTask[]
				{
					new ToolTipHideEventQuickTask()
				};
        }

        /// <summary>
        /// Verify
        /// </summary>
        /// <param name="targetBrowser">the browser</param>
        public override void Verify(Browser targetBrowser)
        {
            RadToolTipHtmlControl ctrl = ControlElement.As<RadToolTipHtmlControl>();
            int actualValue = ctrl.HideEvent;
            // Read once from the property, so the comparison and the failure text use the same
            // value.
            int expectedLocalValue = HideEvent;

            // The mapped name plays no part here. An expected 6 against an actual 6 passes under
            // Is, even though the description names it Default.
            if ((IsOrIsNot == SimpleBooleanLogic.Is && actualValue != expectedLocalValue) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && actualValue == expectedLocalValue))
            {
                string message = "RadToolTip: Hide event verification failed";
                // Under IsNot the expected text gets a "not " prefix, for example "not 4", while
                // the actual value is reported as a plain number.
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

			string message = "RadToolTip: HideEvent verification failed";
			// Passes the property name HideEvent, the raw integer and true for an Is comparison,
			// the same property and operands that Verify uses.
			this.ToCode(message,
				typeof(RadToolTipHtmlControl),
				"HideEvent",
				HideEvent,
				IsOrIsNot == SimpleBooleanLogic.Is);
		}

        #endregion Methods
    }
}
