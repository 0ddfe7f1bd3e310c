/*
 * Checks a RadToolTip's title against an expected string using Is or IsNot logic. The constructor
 * stores the expected title and registers the tooltip control type. Verify reads Title from the
 * live control and compares it by string equality, and ToCode emits an equivalent assertion.
 * GetQuickTasks links back to ToolTipTitleQuickTask. The Title property is serialized, data-driven
 * and tied to the rule editor declared on the class.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
     /// <summary>
    /// Verifies the Title of a RadToolTip.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipTitleVerificationDescriptor")]
    [ArtOfTest.WebAii.Design.Extensibility.RuleEditor("ToolTip Title Comparision", typeof(ToolTipTitleVerificationDescriptor))]
    public class ToolTipTitleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
		/// <summary>
		/// Initializes a new instance of the ToolTipTitleVerificationDescriptor class.
		/// </summary>
		public ToolTipTitleVerificationDescriptor()
        {
        }

        /// <summary>
        /// Only the expected title is taken here; IsOrIsNot is not set.
        /// </summary>
        public ToolTipTitleVerificationDescriptor(Element radToolTip, string expected)
            : base(radToolTip)
        {
            expectedValue = expected;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTipHtmlControl)); ;
        }

        /// <summary>
        /// The Title to be verified, is set to given string.
        /// </summary>
        [DataMember(Name="Title")]
        [Description("The title of the ToolTip.")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDriven]
        [Category("Behavior")]
        public string Title
        {
            get
            {
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                // Raises the change notification for Title; assigning expectedValue directly would
                // skip it.
                OnPropertyChanged("Title");
            }
        }

        #region Protected properties
        protected override string Description
        {
            get
            {
                // A null or empty title shows as the word "empty", e.g. IsNot with "" gives "title
                // is not empty."
                return string.Format("title {0} {1}.", 
                    (IsOrIsNot == SimpleBooleanLogic.Is)? "is" : "is not",
                    string.IsNullOrEmpty(Title)? "empty" : Title);
            }
        }
        #endregion

        #region VerificationDescriptor Implementation
        public override void Verify(Browser targetBrowser)
        {
            RadToolTipHtmlControl toolTip = ControlElement.As<RadToolTipHtmlControl>();
            string current = toolTip.Title;
            string expected = Title;

            // The string == comparison is ordinal and case-sensitive. Is fails on any difference,
            // and IsNot fails only on an exact match, so expected "Help" against current "help"
            // passes IsNot.
            if ((IsOrIsNot == SimpleBooleanLogic.Is) ? (current != expected) : (current == expected))
            {
                string message = "RadToolTip: Title verification failed";
                // For IsNot the reported expectation is "not " followed by the title.
                string expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is) ? expected.ToString() : ("not " + expected);
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this, message, expectedValue, current);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolTipTitleQuickTask() };
        }
        #endregion
        #region CodeModelProvider Implementation
        public override void ToCode()
        {
            base.ToCode();
            string message = "RadToolTip: Title verification failed";
            // Passes the expected title and true for Is, the same inputs Verify compares with.
            ToCode(message,
                    typeof(RadToolTipHtmlControl),
                    "Title",
                    Title,
                    IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion

        #region Private fields

        private string expectedValue;

        #endregion
    }
}
