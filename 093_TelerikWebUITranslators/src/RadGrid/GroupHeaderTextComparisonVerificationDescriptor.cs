using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.RadGrid;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// GroupHeaderTextVerificationDescriptor implement IVerification
    /// to verify the header text of a Grid Group
    /// </summary>
    [Serializable]
    [RuleEditor("Group Header Text", typeof(GroupHeaderTextVerificationRuleEditor))]
    [DataContract(Name = "GroupHeaderTextComparisonVerificationDescriptor")]
    public class GroupHeaderTextComparisonVerificationDescriptor : StringComparisonVerificationDescriptor
    {
        private string headerText;
        /// <summary>
        /// GroupHeaderTextVerificationDescriptor constructor
        /// </summary>
        /// <param name="input">
        /// The associated element of the group control
        /// </param>
        /// <param name="text">
        /// Expected header text
        /// </param>
        /// 
        public GroupHeaderTextComparisonVerificationDescriptor(Element input, string text)
            : base(input)
        {
            this.headerText = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupHeaderHtmlControl));
        }

        /// <summary>
        /// GroupHeaderTextVerificationDescriptor constructor
        /// </summary>
        public GroupHeaderTextComparisonVerificationDescriptor()
        {
            // The parameterless constructor registers the control type as well, so a descriptor
            // built empty still resolves a group header control.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridGroupHeaderHtmlControl));
        }
        /// <summary>
        /// Expected group header
        /// </summary>
        [Category("Behavior")]
        [Description("The group header text.")]
        [DataDriven()]
        [DataMember(Name="HeaderText")]
        public string HeaderText
        {
            get 
            {
                return this.headerText;
            }
            set
            {
                this.headerText = value;
                this.OnPropertyChanged("HeaderText");
            }
        }
        #region override methods

        /// <summary>
        /// Gets the verification description
        /// </summary>
        protected override string Description
        {
            // For example, a compare type of Exact with "Country: US" gives "text 'Exact'
            // 'Country: US'".
            get { return string.Format("text '{0}' '{1}'", 
                this.CompareType, this.HeaderText);
            }
        }


        /// <summary>
        /// Verify the associated element text
        /// </summary>
        /// <param name="targetBrowser">
        /// Current browser object
        /// </param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridGroupHeaderHtmlControl group = ControlElement.As<RadGridGroupHeaderHtmlControl>();
            string actualHeaderText = group.HeaderText;
            // The live header text is compared with the expected text using the chosen compare
            // type.
            if(!ArtOfTest.WebAii.Controls.BaseControlAssert<RadGridGroupHeaderHtmlControl>.StringCompare(actualHeaderText, this.HeaderText, this.CompareType))
            {
                string strError =
                    string.Format("{0}: header text by operator '{1}' verification failed!", 
                    "RadGridGroup", this.CompareType);
                // The exception carries the expected value as the compare type followed by the
                // text, together with the actual text, for the failure report.
                throw new VerificationException(targetBrowser,
                   (VerificationDescriptor)this,
                   strError,
                   this.CompareType + " " + this.HeaderText,
                   actualHeaderText);
            }
        }

        /// <summary>
        /// Generates Automation Code for this descriptor
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
        }

        /// <summary>
        /// Gets the quick tasks
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // No quick tasks are offered from this verification.
            return new IQuickTask[0];
        }

        #endregion
    }
}
