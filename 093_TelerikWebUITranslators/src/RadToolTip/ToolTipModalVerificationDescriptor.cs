/*
 * Verifies whether a tooltip is or is not modal, turning the Is or IsNot choice into an expected
 * boolean. Verify compares it with the live Modal property and throws on mismatch. ToCode emits
 * the same check with the same failure message, and GetQuickTasks offers a quick task for it.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    [Serializable]
    [DataContract(Name = "ToolTipModalVerificationDescriptor")]
    [RuleEditor("ToolTip Modal Check", typeof(ToolTipModalVerificationDescriptor))]
    public class ToolTipModalVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public ToolTipModalVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// Registers the tooltip wrapper; the parameterless constructor does not.
        /// </summary>
        public ToolTipModalVerificationDescriptor(Element radToolTip, bool expected)
            : base(radToolTip)
        {
            // True maps to Is and false to IsNot; Verify and ToCode convert it back the same way.
            this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTipHtmlControl));
        }

        protected override string Description
        {
            get
            {
                // Starts with a space and names no tooltip, for example ' is modal.'
                return String.Format(" {0} modal.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadToolTipHtmlControl radToolTip = this.ControlElement.As<RadToolTipHtmlControl>();
            // Read from the live control when the step runs.
            bool actual = radToolTip.Modal;
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;

            // Example: expecting Is on a non-modal tooltip compares true with false and fails,
            // reporting True against False.
            if (actual != expected)
            {
                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this,
                         String.Format("RadToolTip Modal verification failed"),
                         expected.ToString(), actual.ToString());
            }
        }
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new ToolTipModalQuickTask()
            };
        }


        public override void ToCode()
        {
            base.ToCode();
            String message = "RadToolTip Modal verification failed";
            ToCode(message, typeof(RadToolTipHtmlControl), "Modal", (IsOrIsNot == SimpleBooleanLogic.Is));
        }
    }
}
