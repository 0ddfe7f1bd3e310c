/*
 * Verifies that a RadToolTip does or does not show its callout. The constructor turns the expected
 * bool into the IsOrIsNot polarity and registers the tooltip wrapper type. Verify reads
 * ShowCallout from the live tooltip and throws a VerificationException when the value differs from
 * the polarity. ToCode emits the same check, and GetQuickTasks offers the callout quick task.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;

using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    [Serializable]
    [DataContract(Name = "ToolTipShowCalloutVerificationDescriptor")]
    [RuleEditor("ToolTip ShowCallout Check", typeof(ToolTipShowCalloutVerificationDescriptor))]
    public class ToolTipShowCalloutVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public ToolTipShowCalloutVerificationDescriptor() { }

        public ToolTipShowCalloutVerificationDescriptor(Element radToolTip, bool expected)
            : base(radToolTip)
        {
            // True becomes Is and false becomes IsNot; no separate expected field is kept, so the
            // polarity alone carries the expected value.
            this.IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTipHtmlControl));
        }

        protected override string Description
        {
            get
            {
                // The result starts with a space, e.g. " callout is not shown." for IsNot.
                return string.Format(" callout {0} shown.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadToolTipHtmlControl toolTip = ControlElement.As<RadToolTipHtmlControl>();
            bool actual = toolTip.ShowCallout;
            // Is means the callout is expected to be shown; e.g. IsNot with ShowCallout true
            // throws with expected "False" and actual "True".
            bool expect = IsOrIsNot == SimpleBooleanLogic.Is;

            if (actual != expect)
            {
                throw new VerificationException(targetBrowser, this, "RadToolTip ShowCallout verification failed", expect.ToString(), actual.ToString());
            }
        }

        #region IQuickTaskProvider Members
        /// <summary>
        /// Gets the tasks.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.WebAii.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new ArtOfTest.WebAii.Design.Extensibility.Descriptors.IQuickTask[] { new ToolTipShowCalloutQuickTask() };
        }
        #endregion

        #region IDataDrive Members

        public override void ToCode()
        {
            base.ToCode();

            string message = "RadToolTip: ShowCallout verification failed";
            // The bool argument is the expected ShowCallout value, derived from the polarity just
            // as in Verify.
            this.ToCode(message, typeof(RadToolTipHtmlControl), "ShowCallout", IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
