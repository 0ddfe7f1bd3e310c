/*
 * Describes a serializable check that a grid pager's display text is, or is not, a given string.
 * PagerText holds the expected text. Verify reads PagerDisplayText from the pager control and
 * compares the two as whole strings, throwing a verification failure on a mismatch. ToCode emits
 * the same check and names that property. Unlike the page index and group items descriptors,
 * PagerText carries no DataDriven attribute.
 */
using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [Serializable()]
    [DataContract(Name = "PagerDisplayTextVerificationDescriptor")]
    public class PagerDisplayTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        private string text;

        #endregion

        #region Constructors
        public PagerDisplayTextVerificationDescriptor(Element gridTable, string pagerDisplayText)
                :
                base("RadGridPager", gridTable)
        {
            this.text = pagerDisplayText;

            // Maps ControlName to the pager control type that Verify wraps the element as.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridPagerHtmlControl));
        }

        /// <summary>
        /// Leaves the text null and registers no custom control type.
        /// </summary>
        public PagerDisplayTextVerificationDescriptor() { }
                    #endregion

        #region Properties
        [DataMember(Name="PagerText")]
        [Category("Behavior")]
        [Description("The pager display text.")]
        public string PagerText
        {
            get { return this.text; }
                
            set
            {
                    this.text = value;

                    this.OnPropertyChanged("PagerText");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: Is with "Page 1 of 5" gives "pager display text is 'Page 1 of 5'.".
                return string.Format("pager display text {0} '{1}'.",
                                                this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                                                this.PagerText);
            }
        }
        #endregion

        #region Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PagerDisplayTextQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadGridPagerHtmlControl gridPager = this.ControlElement.As<RadGridPagerHtmlControl>();

            string actualText = gridPager.PagerDisplayText;

            // The comparison is exact and case-sensitive. Example: expected "Page 1 of 5" against
            // live "page 1 of 5" fails under Is and passes under IsNot.
            bool failed = this.IsOrIsNot == SimpleBooleanLogic.Is ? (this.PagerText != actualText) : (this.PagerText == actualText);

            if (failed)
            {
                string message = "RadGridPager: display text verification failed";

                // IsNot failures report "not " followed by the expected text.
                string expectedText = this.IsOrIsNot == SimpleBooleanLogic.Is ? this.PagerText : "not " + this.PagerText;

                throw new VerificationException(targetBrowser,
                                                this,
                                                message,
                                                expectedText,
                                                actualText);
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string message = "RadGridPager: display text verification failed";

            // "PagerDisplayText" is passed as a string and must match the pager control property
            // that Verify reads.
            this.ToCode(message,
                               typeof(RadGridPagerHtmlControl),
                               "PagerDisplayText",
                               this.PagerText,
                               IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
