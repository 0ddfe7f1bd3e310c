/*
 * Checks how many child items a RadPanelBarItem has, or that it does not have a given number. The
 * item is located under the name "RadPanelBarItem", which is passed to the base class. Text is
 * used only in Description. ItemsCount is the expected value that Verify compares with the
 * control's Items.Count. ToCode emits the same comparison against Items.Count, and GetQuickTasks
 * offers the PanelBarItemChildrenCount quick task.
 */
using System;
using System.CodeDom;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Exceptions;

using Telerik.Web.UI.Translators.Common;
using Telerik.Web.UI.Translators.RadPanelBar;

using System.Runtime.Serialization;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadPanelBar
{
    /// <summary>
    /// Perform verification over the RadPanelBarItem NodesCount control element.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PanelBarItemChildrenCountVerificationDescriptor")]
    public class PanelBarItemChildrenCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private int count;
        private string itemText;

        /// <summary>
        /// IMPORTANT: This constructor is here for serialization and should not be used to create 
        /// an instance of this class in your code. This constructor is required by the
        /// design-time for serializing the descriptor. Use another constructor to create a new 
        /// descriptor to verify a radioElement text.
        /// </summary>
        public PanelBarItemChildrenCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// Stores the text as given. It appears only in Description and plays no part in the check.
        /// </summary>
        public PanelBarItemChildrenCountVerificationDescriptor(Element node, int count, string text)
            : base("RadPanelBarItem", node)
        {
            this.count = count;
            this.itemText = text;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPanelBarItemHtmlControl));
        }

        #region properties

        /// <summary>
        /// Read-only in the property grid and serialized under the lowercase name "text".
        /// </summary>
        [System.ComponentModel.Description("Get or set the text to validate.")]
        [System.ComponentModel.ReadOnly(true)]
        [System.ComponentModel.Category("Behavior")]
        [DataMember(Name = "text")]
        [DataDriven()]
        public string Text
        {
            get
            {
                return this.itemText;
            }

            set
            {
                this.itemText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Expected value of the control's Items.Count, serialized as ItemsCount.
        /// </summary>
        [System.ComponentModel.Description("Get or set the child items count.")]
        [System.ComponentModel.Category("Behavior")]
        [DataMember(Name = "ItemsCount")]
        [DataDriven()]
        public int ItemsCount
        {
            get
            {
                return this.count;
            }

            set
            {
                this.count = value;
                OnPropertyChanged("ItemsCount");
            }
        }

        /// <summary>
        /// For example, Text "Products" with Is and 3 gives "'Products' items count is '3'".
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("'{0}' items count {1} '{2}'", this.Text,
                    (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                    this.ItemsCount);
            }
        }

        #endregion // End of properties

        #region Verification

        public override void Verify(ArtOfTest.WebAii.Core.Browser targetBrowser)
        {
            RadPanelBarItemHtmlControl radPanelBarItemControl =
                this.ControlElement.As<RadPanelBarItemHtmlControl>();

            // The count is read from the live control at verification time.
            int itemsCount = radPanelBarItemControl.Items.Count;

            // Fails when IsOrIsNot is Is and the counts differ, or when it is IsNot and they
            // match. For example, IsNot with ItemsCount 2 and 2 actual items throws with expected
            // "not 2".
            if (((IsOrIsNot == SimpleBooleanLogic.Is) && (itemsCount != ItemsCount)) ||
             ((IsOrIsNot == SimpleBooleanLogic.IsNot) && (itemsCount == ItemsCount)))
            {
                string message = "PanelBarItem children count verification failed";
                string expected = (IsOrIsNot == SimpleBooleanLogic.Is) ? ItemsCount.ToString() : "not " + ItemsCount;

                throw new VerificationException(targetBrowser, this, message, expected, itemsCount.ToString());
            }
        }

        /// <summary>
        /// Uses the same failure message text as Verify.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "PanelBarItem children count verification failed";
            ToCode(message, typeof(RadPanelBarItemHtmlControl), "Items.Count", this.ItemsCount,
                IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PanelBarItemChildrenCount() };
        }

        #endregion
    }
}
