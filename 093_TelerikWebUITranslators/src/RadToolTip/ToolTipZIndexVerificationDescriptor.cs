/*
 * Checks a RadToolTip's z-index against an expected value, as equal or not equal depending on
 * IsOrIsNot. The values stay strings throughout. Verify compares them with ordinal string
 * equality, and ToCode emits the same comparison against the ZIndex property. A failed check
 * throws VerificationException with the expected and actual text.
 */
using System;
using System.CodeDom;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions;

using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators.RadToolTip;

using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;


namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Verifies the ZIndex value of the RadToolTip control element.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipZIndexVerificationDescriptor")]
    [RuleEditorAttribute("ToolTip ZIndex", typeof(ToolTipZIndexVerificationDescriptor))]
    public class ToolTipZIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected z-index text, compared as a string, not as a number.
        /// </summary>
        private string expectedValue;

        /// <summary>
        /// IMPORTANT: This constructor is here for serialization and should not be used to create 
        /// an instance of this class in your code. This constructor is required by the
        /// design-time for serializing the descriptor. Use another constructor to create a new 
        /// descriptor to verify a radioElement text.
        /// </summary>
        public ToolTipZIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// Adds ControlName to TargetsCustomControlTypes, mapped to RadToolTipHtmlControl.
        /// </summary>
        public ToolTipZIndexVerificationDescriptor(Element radToolTip, string expected)
            : base(radToolTip)
        {
            this.expectedValue = expected;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadToolTipHtmlControl));
        }

        #region properties

        /// <summary>
        /// Serialized as ZIndex and marked DataDriven. The setter raises OnPropertyChanged.
        /// </summary>
        [System.ComponentModel.Description("ZIndex of the ToolTip.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember(Name = "ZIndex")]
        [DataDriven()]
        public string ZIndex
        {
            get
            {
                return this.expectedValue;
            }

            set
            {
                this.expectedValue = value;
                OnPropertyChanged("ZIndex");
            }
        }

        /// <summary>
        /// For example, Is with "6000" gives " z-index is 6000.", with the leading space kept.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format(" z-index {0} {1}.",
                    (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", this.ZIndex);
            }
        }

        #endregion // End of properties

        #region Verification

        public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
        {
            RadToolTipHtmlControl toolTip = this.ControlElement.As<RadToolTipHtmlControl>();

            string zIndex = toolTip.ZIndex;
            string value = this.ZIndex;

            // This is an exact string match: "6000" and "6000 " differ, and a null value equals
            // only null.
            if (((this.IsOrIsNot == SimpleBooleanLogic.Is) && (zIndex != value)) ||
               ((this.IsOrIsNot == SimpleBooleanLogic.IsNot) && (zIndex == value)))
            {
                string message = "RadToolTip: ZIndex verification failed";
                // Under IsNot, the expected text reads, for example, "not 6000".
                string expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? value.ToString() : "not " + value;

                throw new VerificationException(targetBrowser, this, message, expected, zIndex);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolTipZIndexQuickTask() };
        }

        /// <summary>
        /// Emits the same message and comparison mode as Verify, applied to
        /// RadToolTipHtmlControl.ZIndex.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "RadToolTip: ZIndex verification failed";
            ToCode(message, typeof(RadToolTipHtmlControl), "ZIndex", this.ZIndex,
                IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
