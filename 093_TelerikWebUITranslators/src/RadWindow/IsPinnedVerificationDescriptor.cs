/*
 * Checks a RadWindow's pinned state against an expected boolean held as IsOrIsNot. Verify reads
 * IsPinned through RadWindowHtmlControl and throws VerificationException on a mismatch. ToCode
 * emits the equivalent IsPinned assertion, and GetQuickTasks offers IsPinnedQuickTask.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadWindow
{
    /// <summary>
    /// The IsPinnedVerificationDescriptor is used to Verify the status of RadWindow control Pinned state.<br/>
    /// The IsPinnedVerificationDescriptor may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// // Verify Radwindow pinned state
    /// Manager.Current.TargetedBrowsers[0].ActiveTab.Find.ByCustom&lt;RadWindow&gt;("VerifyDemo").ValidateVerification();<br/>
    /// </example>
    [Serializable]
    [DataContract(Name = "IsPinnedVerificationDescriptor")]
    [RuleEditor("Is Window Pinned Check", typeof(IsPinnedVerificationDescriptor))]
    public class IsPinnedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Do not Remove this Default constructor.
        /// Serialization Automation calls this constructor.
        /// </summary>
        public IsPinnedVerificationDescriptor() { }

        public IsPinnedVerificationDescriptor(Element radWindow, bool expectedValue)
            : base(radWindow)
        {
            // Stores the bool as Is or IsNot; Verify and ToCode turn it back into the expected
            // boolean.
            IsOrIsNot = expectedValue ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadWindowHtmlControl));
        }

        #region Properties

        protected override string Description
        {
            get
            {
                // The text starts with a space, for example " is not pinned."
                return string.Format(" {0} pinned.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #endregion

        #region Core Members Overrides

        public override void Verify(Browser targetBrowser)
        {
            RadWindowHtmlControl radWindow = ControlElement.As<RadWindowHtmlControl>();
            bool isPinned = radWindow.IsPinned;

            // Example: with Is and an unpinned window, expected is True and isPinned is False, so
            // Verify throws with "True" and "False".
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;
            if (isPinned != expectedValue)
            {
                throw new VerificationException(targetBrowser, this, "RadWindow Pinned verification failed",
                    expectedValue.ToString(), isPinned.ToString());
            }

        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsPinnedQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();
            string errorMsg = "RadWindow Pinned verification failed";
            // The final argument carries the same expectation as Verify, so the generated check
            // passes and fails in the same cases.
            ToCode(errorMsg, typeof(RadWindowHtmlControl), "IsPinned", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
