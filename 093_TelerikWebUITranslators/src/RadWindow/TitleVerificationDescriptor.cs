/*
 * Verification step comparing a window's title with an expected string. Title holds that string
 * and is marked data driven, while IsOrIsNot decides whether equality or inequality passes. Verify
 * reads the live title and throws VerificationException when the chosen comparison fails. ToCode
 * emits the same check, and GetQuickTasks links to TitleQuickTask.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadWindow
{
    [DataContract(Name = "TitleVerificationDescriptor")]
    [RuleEditor("Window Title Comparision", typeof(TitleVerificationDescriptor))]
    [Serializable]
    public class TitleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields (1) 

        /// <summary>
        /// Backing field for Title; the serialized name is "Title".
        /// </summary>
        private string expectedValue;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Used for serialization. Do not use.
        /// </summary>
        public TitleVerificationDescriptor() { }

        public TitleVerificationDescriptor(Element radWindow, string expectedValue)
            : base(radWindow) 
        {
            // Only the expected title is set here; IsOrIsNot is not assigned in this constructor.
            this.expectedValue = expectedValue;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }

        #endregion Constructors 

        #region Properties (2) 

        [DataMember(Name = "Title"), Description("The title of the Window."), Category("Behavior"), DataDriven]
        public string Title
        {
            get { return expectedValue; }
            set 
            { 
                expectedValue = value;
                // The string passed must equal the property name for listeners that match on it.
                OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Class Automation description.
        /// </summary>
        protected override string Description
        {
            get 
            {
                // Example: Is with Title "Settings" gives "title is Settings."; null or empty
                // Title prints "empty".
                return string.Format("title {0} {1}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                                 string.IsNullOrEmpty(Title) ? "empty" : Title);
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
            
            string actualValue =  radWindow.Title;
            string expectedStringValue = Title;
            // True means failure. Is fails when the titles differ, and IsNot fails when they are
            // equal. The comparison is exact and case-sensitive, and null does not equal "".
            bool condition = (IsOrIsNot == SimpleBooleanLogic.Is) ? actualValue != expectedStringValue : actualValue == expectedStringValue;
            if (condition)
            {
                string title = "RadWindow: Title verification failed";
                // The reported expected value is the title for Is, or "not " plus the title for
                // IsNot, e.g. "not Settings".
                string value = (IsOrIsNot == SimpleBooleanLogic.Is) ? expectedStringValue.ToString() : "not " + expectedStringValue;
                throw new VerificationException(targetBrowser, this, title, value, actualValue);           
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Links this step to TitleQuickTask.
            return new IQuickTask[] { new TitleQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();
           
            string errorMessageForLogNet4BuildIssue = "RadWindow: Title verification failed";
            // Emits a check of Title on RadWindowHtmlControl with the expected text, the Is flag
            // and the same failure message that Verify uses.
            ToCode(errorMessageForLogNet4BuildIssue, 
                   typeof(RadWindowHtmlControl),
                   "Title",
                   Title,
                   IsOrIsNot == SimpleBooleanLogic.Is);
        }
        
        #endregion Methods 
    }
}
