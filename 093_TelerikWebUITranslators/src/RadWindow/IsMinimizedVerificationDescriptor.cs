/*
 * Verifies whether a RadWindow is minimized. The recording constructor maps the expected bool to
 * IsOrIsNot and registers RadWindowHtmlControl. Verify reads IsMinimized and throws a
 * VerificationException with the expected and actual values on a mismatch; ToCode emits the same
 * check by property name, and GetQuickTasks offers IsMinimizedQuickTask. The class also carries a
 * RuleEditor attribute titled "Is Window Minimized Check".
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// For internal purposes
    /// </summary>
    [Serializable]
    [DataContract(Name = "IsMinimizedVerificationDescriptor")]
    [RuleEditor("Is Window Minimized Check", typeof(IsMinimizedVerificationDescriptor))]
    public class IsMinimizedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        #region Constructor

        /// <summary>
        /// Does not set IsOrIsNot and registers no target control type.
        /// </summary>
        public IsMinimizedVerificationDescriptor() { }

        public IsMinimizedVerificationDescriptor(Element radWindow, bool expectedValue)
            : base(radWindow)
        {
            IsOrIsNot = expectedValue ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }

        #endregion

        #region Overriden Methods

        protected override string Description
        {
            // Same wording as the quick task, leading space included: " is minimized." or " is not
            // minimized."
            get { return String.Format(" {0} minimized.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not") ; }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadWindowHtmlControl radWindow = ControlElement.As<RadWindowHtmlControl>();

            bool isMinimized = radWindow.IsMinimized;

            // Expected is true for Is and false for IsNot, so a mismatch in either direction
            // fails.
            if (isMinimized != ((IsOrIsNot == SimpleBooleanLogic.Is) ? true : false))
            {
                throw new VerificationException(
                    targetBrowser
                    , this
                    , "RadWindow Minimized verification failed"
                    , ((IsOrIsNot == SimpleBooleanLogic.Is) ? true : false).ToString()
                    , isMinimized.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsMinimizedQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();
            string message = "RadWindow Minimized verification failed";
            // The generated test checks IsMinimized by name against the same expected bool, with
            // the same message text as Verify.
            ToCode(message, typeof(RadWindowHtmlControl), "IsMinimized", IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
