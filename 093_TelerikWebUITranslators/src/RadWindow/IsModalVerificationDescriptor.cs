/*
 * Verification step that checks whether a window is modal. The expected boolean is kept only as
 * IsOrIsNot, where true maps to Is. Description, Verify and ToCode each turn it back into a
 * boolean. Verify reads the live IsModal property and throws VerificationException when the two
 * differ. GetQuickTasks returns IsModalQuickTask as the matching quick task.
 */
using System;
using System.ComponentModel;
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
    [DataContract(Name = "IsModalVerificationDescriptor")]
    [RuleEditor("Is Window Modal Check", typeof(IsModalVerificationDescriptor))]
    [Serializable]
    public class IsModalVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors (2) 

        /// <summary>
        /// Used for serialization. Do not use.
        /// </summary>
        public IsModalVerificationDescriptor() { }

        public IsModalVerificationDescriptor(Element radWindow, bool expectedValue)
            : base(radWindow) 
        {
            // Example: expectedValue true stores Is, so Verify later expects IsModal to be true.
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
                // Leading space kept; Is gives " is modal.", IsNot gives " is not modal.".
                return String.Format(" {0} modal.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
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
            bool actualValue = radWindow.IsModal;
            // The expected value is recovered from IsOrIsNot, so changes made in the editor after
            // construction take effect here.
            bool expectedAttributeValue = IsOrIsNot == SimpleBooleanLogic.Is;
            // Both directions of mismatch fail, and the exception carries expected and actual as
            // "True" or "False".
            if (actualValue != expectedAttributeValue)
                throw new VerificationException(targetBrowser , this,"RadWindow Modal verification failed", expectedAttributeValue.ToString(), actualValue.ToString());
        }

        /// <summary>
        /// Gets the quick tasks for the current verification descriptor.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Links this step to IsModalQuickTask.
            return new IQuickTask[] { new IsModalQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();
            
            string errorMessageForLogNet4BuildIssue = "RadWindow Modal verification failed";
            // Emits a check of IsModal on RadWindowHtmlControl with the same message text and
            // expected boolean that Verify uses.
            ToCode(errorMessageForLogNet4BuildIssue,
                   typeof(RadWindowHtmlControl),
                   "IsModal",
                   IsOrIsNot == SimpleBooleanLogic.Is);
        }
        
        #endregion Methods 
    }
}
