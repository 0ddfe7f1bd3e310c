/*
 * Checks whether a RadEditor split button's expanded state matches the expectation stored in
 * IsOrIsNot. The constructor turns a bool into Is or IsNot and maps ControlName to the split
 * button type. Verify reads IsExpanded and throws VerificationException with the expected and
 * actual booleans on a mismatch. ToCode emits an IsExpanded assertion with the same expectation,
 * and GetQuickTasks offers EditorSplitButtonIsExpandedQuickTask.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// The EditorSplitButtonIsExpandedVerificationDescriptor might be used to verify RadEditorSplitButton control.<br/>
    /// The EditorSplitButtonIsExpandedVerificationDescriptor may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// // Verify editor split button
    ///Manager.Current.TargetedBrowsers[0].ActiveTab.Find.ByCustom&lt;RadEditorSplitButton&gt;("verifyEditorSplitButton").ValidateVerification();<br/><br/>
    /// </example>
    [Serializable]
    [DataContract(Name = "EditorSplitButtonIsExpandedVerificationDescriptor")]
    public class EditorSplitButtonIsExpandedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public EditorSplitButtonIsExpandedVerificationDescriptor() { }

        /// <summary>
        /// Initializing the object constructor. 
        /// </summary>
        /// <param name="radEditorSplitButton">The Element to verify.</param>
        /// <param name="expected">The desired condition. Bool.</param>
        public EditorSplitButtonIsExpandedVerificationDescriptor(Element radEditorSplitButton, bool expected)
            : base("RadEditorSplitButton", radEditorSplitButton)
        {
            // true maps to Is and false to IsNot; this is the descriptor's only setting, and
            // Description, Verify and ToCode all derive from it.
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorSplitButtonHtmlControl));
        }
        #endregion

        protected override string Description
        {
            get
            {
                // For IsNot this reads "RadEditorSplitButton is not Expanded."
                return string.Format("RadEditorSplitButton {0} Expanded.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Called by test to perform actual verification.
        /// </summary>
        /// <param name="targetBrowser">The Browser being targeted.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadEditorSplitButtonHtmlControl radEditorSplitButton = ControlElement.As<RadEditorSplitButtonHtmlControl>();

            bool isExpanded = radEditorSplitButton.IsExpanded;

            // Example: with IsNot and an expanded button, expected is False and isExpanded is
            // True, so Verify throws with "False" and "True".
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is);
            if (isExpanded != expected)
                throw new VerificationException(targetBrowser, this, "EditorSplitButton expanded verification failed",
                    expected.ToString(), isExpanded.ToString());

        }

        public override void ToCode()
        {
            base.ToCode();

            string errorMsg = "EditorSplitButton expanded  verification failed";
            // The last argument is true only for Is, meaning the generated code expects IsExpanded
            // to be true.
            ToCode(errorMsg, typeof(RadEditorSplitButtonHtmlControl), "IsExpanded", IsOrIsNot == SimpleBooleanLogic.Is);


        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSplitButtonIsExpandedQuickTask() };
        }
    }
}
