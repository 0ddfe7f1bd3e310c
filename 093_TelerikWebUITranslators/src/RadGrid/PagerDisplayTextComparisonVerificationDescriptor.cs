/*
 * Checks that the text shown by a RadGrid pager matches an expected string under a chosen
 * comparison. Both constructors register RadGridPagerHtmlControl as the control type behind
 * ControlName. Verify reads PagerDisplayText from that control and compares it with DisplayText by
 * CompareType through BaseControlAssert.StringCompare, throwing a VerificationException on a
 * mismatch. Code generation is left entirely to the base class, and no quick tasks are offered.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using ArtOfTest.WebAii.Core;
using Core = ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using VerificationException = ArtOfTest.WebAii.Design.Exceptions.VerificationException;
using Design = ArtOfTest.WebAii.Design;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable]
    [DataContract(Name="PagerDisplayTextComparisonVerificationDescriptor")]
    [RuleEditor("Pager Display Text", typeof(PagerTextVerificationRuleEditor))]
    public class PagerDisplayTextComparisonVerificationDescriptor : StringComparisonVerificationDescriptor
    {
        #region Accessible

        /// <summary>
        /// Expected text, set by the recording constructor or the DisplayText setter. The
        /// parameterless constructor leaves it null.
        /// </summary>
        private string displayText;

        public PagerDisplayTextComparisonVerificationDescriptor(Element input, string text)
            : base(input)
        {
            this.displayText = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridPagerHtmlControl));
        }

        public PagerDisplayTextComparisonVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridPagerHtmlControl));
        }


        /// <summary>
        /// The pager display text to compare to.
        /// </summary>
        [Category("Behavior"),
        Description("The RadInput control value."),
        DataMember(Name="DisplayText"), DataDriven]
        public string DisplayText
        {
            get { return this.displayText; }
            set 
            { 
                this.displayText = value;
                this.OnPropertyChanged("DisplayText");
            }
        }

        protected override string Description
        {
            get
            {
                // The compare type is wrapped in single quotes by concatenating quote characters.
                // With DisplayText Page 1 the result reads text '<compare type>' 'Page 1'.
                return string.Format("text {0} '{1}'", '\'' + this.CompareType.ToString() + '\'', this.DisplayText);
            }
        }
        #region Verify Implementation

        /// <summary>
        /// Examine a target browser and verify conditions are matching
        /// what the descriptor specifies.
        /// </summary>
        public override void Verify(Core.Browser targetBrowser)
        {
            RadGridPagerHtmlControl control = ControlElement.As<RadGridPagerHtmlControl>();

            string value = control.PagerDisplayText;

            if (!BaseControlAssert<RadGridPagerHtmlControl>.StringCompare(value, this.DisplayText, this.CompareType))
            {
                string failMessage = string.Format("{0}: display text by operator '{1}' verification failed!",
                                                   "RadGridPager", this.CompareType.ToString());
                // The expected argument joins the compare type name and DisplayText with a space.
                // The actual argument is the pager text read from the page.
                throw new VerificationException(targetBrowser, this, failMessage,
                    this.CompareType.ToString() + ' ' + this.DisplayText, value);
            }
        }

        #endregion

        #region Code generation

        public override void ToCode()
        {
            base.ToCode();
        }

        #endregion

        #endregion

        #region QuickTasks

        public override IQuickTask[] GetQuickTasks()
        {
            // An empty array, so this descriptor contributes no quick tasks.
            return new IQuickTask[] { };
        }

        #endregion
    }
}
