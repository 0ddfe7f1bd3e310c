using System;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// Verifies the RadToolTip Text property
    /// <remarks>
    /// Note this descriptor is also a quick task and can
    /// be invoked from the element's context menu.
    /// </remarks>
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolTipTextVerificationDescriptor")]
    [RuleEditor("ToolTip Text Comparision", typeof(ToolTipTextVerificationDescriptor))]
    public class ToolTipTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The expected tooltip text; Text is the public, data-driven name for it.
        /// </summary>
        private string expectedValue;
        
        public ToolTipTextVerificationDescriptor() { }

        public ToolTipTextVerificationDescriptor(Element radToolTip, string expected)
            : base(radToolTip)
        {
            expectedValue = expected;
            // Important to include this or you will get unkown custom class type errors
            // at runtime from the RadControlException class
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTipHtmlControl));
        }
        

        #region Properties

        /// <summary>
        /// Gets the text of a RadToolTip
        /// </summary>
        [Category("Behavior")]
        [Description("The text of the ToolTip.")]
        [DataMember(Name = "Text")]
        [DataDriven]
        public string Text { get { return expectedValue; } set { expectedValue = value; OnPropertyChanged("Text"); }}

        #endregion

        #region Descriptions

        /// <summary>
        /// Description of the verification. Describes what the
        /// verification will verify.
        /// <remarks>
        /// This is used for the automatically generated "Overridden Semantic Description"
        /// property and other informational purposes.
        /// </remarks>
        /// </summary>
        protected override string Description
        {
            get
            {
                // Null and empty text are both shown as "empty".
                return string.Format("text {0} {1}.",
                   (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", 
                   string.IsNullOrEmpty(Text) ? "empty" : Text);
            }
        }

        /// <summary>
        /// Compare the current ActiveBrowser RadToolTip text
        /// to this RadTab's text value.
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadToolTipHtmlControl radToolTip = ControlElement.As<RadToolTipHtmlControl>();

            // The tooltip text is compared by ordinal string equality: case and spaces count, and
            // null equals only null.
            string radToolTipText = radToolTip.Text;
            string expectedPropertyValue = Text;

            // Is fails on any difference, IsNot fails on an exact match.
            if (IsOrIsNot== SimpleBooleanLogic.Is ? radToolTipText != expectedPropertyValue : 
                radToolTipText == expectedPropertyValue)
            {    
                // If there is a difference we want to throw an exception.
                // VerificationException will record the verification that failed
                string message = "RadToolTip: Text verification failed";
                // Throws a NullReferenceException under Is when Text is null, because ToString is
                // called on it.
                string expected = (IsOrIsNot== SimpleBooleanLogic.Is ? expectedPropertyValue.ToString() : "not " + expectedPropertyValue);
                // Under IsNot the expected text carries a "not " prefix, e.g. "not Hello".
                throw new VerificationException(targetBrowser, this, message, expected, radToolTipText);
            }   
        }

        #region QuickTasks

        /// <summary>
        /// This method tells the QuickTasks functionality on this element on
        /// what tasks this element supports.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // NOTE: IsSupported(..) to determine whether to show the quick task when dealing with
            // multiple controls of different types. This is needed because a given translator's ToCode(..) method
            // can get invoked on many ActiveElements over time. Sometimes we show quick tasks for all
            // ActiveElements, sometimes only the first one.
            return new IQuickTask[] { new ToolTipTextQuickTask()};
        }

        #endregion QuickTasks

        #region GetCode

        /// <summary>
        /// Generates a check of the Text property with the same text and the same Is or IsNot flag.
        /// </summary>
        public override void ToCode()
        {
            // Make sure to call this
            base.ToCode();

            // The message used when the verification fails
            string message = "RadToolTip: Text verification failed";

            // Call the ToCode method on the RadControlVerification class
            // which will ad the element locator constructor, etc.
            ToCode(message,  typeof(RadToolTipHtmlControl), "Text",
               Text, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion GetCode

        #endregion
    }
}
