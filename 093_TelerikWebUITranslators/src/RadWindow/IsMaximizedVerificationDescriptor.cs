/*
 * Verification step that checks whether a window is maximized. The constructor stores the expected
 * boolean as IsOrIsNot, with true meaning Is. Description, Verify and ToCode all derive the
 * expected value back from IsOrIsNot. Verify compares it with the live IsMaximized and throws on
 * any mismatch. GetQuickTasks links the step to IsMaximizedQuickTask.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadWindow
{
    [DataContract(Name = "IsMaximizedVerificationDescriptor")]
    [RuleEditor("Is Window Maximized Check", typeof(IsMaximizedVerificationDescriptor))]
    [Serializable]
    public class IsMaximizedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors (2) 

        /// <summary>
        /// Used for serialization. Do not use.
        /// </summary>
        public IsMaximizedVerificationDescriptor() { }

        public IsMaximizedVerificationDescriptor(Element radWindow, bool expectedValue)
            : base(radWindow) 
        {
            // Example: expectedValue false stores IsNot, so the step passes only while the window
            // is not maximized.
            IsOrIsNot = expectedValue ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Associates the base's ControlName with RadWindowHtmlControl, the type Verify reads
            // from.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// Class Automation description.
        /// </summary>
        protected override string Description
        {
            get 
            {
                // The text starts with a space; IsNot gives " is not maximized.".
                return String.Format(" {0} maximized.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #endregion Properties 

        #region Methods (3) 

        // Public Methods (3) 

        /// <summary>
        /// Implements the actual verification logic. Called during test automation.
        /// </summary>
        /// <param name="targetBrowser">Reference to the executing Browser.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadWindowHtmlControl radWindow = ControlElement.As<RadWindowHtmlControl>();
            bool actualValue = radWindow.IsMaximized;
            // A mismatch in either direction throws, with the expected and actual values rendered
            // as "True" or "False".
            bool expectedAttributeValue = IsOrIsNot == SimpleBooleanLogic.Is;
            if (actualValue != expectedAttributeValue)
                throw new VerificationException(targetBrowser , this,"RadWindow Maximized verification failed", expectedAttributeValue.ToString(), actualValue.ToString());
        }

        /// <summary>
        /// Gets the quick tasks for the current verification descriptor.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Links this step to IsMaximizedQuickTask.
            return new IQuickTask[] { new IsMaximizedQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();
            
            string errorMessageForLogNet4BuildIssue = "RadWindow Maximized verification failed";
            // Generated code checks the IsMaximized property on RadWindowHtmlControl against the
            // same expected boolean and failure text that Verify uses, so recorded and generated
            // runs fail alike.
            ToCode(errorMessageForLogNet4BuildIssue,
                   typeof(RadWindowHtmlControl),
                   "IsMaximized",
                   IsOrIsNot == SimpleBooleanLogic.Is);
        }
        
        #endregion Methods 
    }
}
