/*
 * Verifies that a RadComboBox's item count is, or is not, a stored number. The number lives in the
 * serialized, data-driven ItemsCount property. Verify reads the live count from the control's
 * Items collection and throws a VerificationException when the comparison fails. ToCode emits the
 * same check as code, and GetQuickTasks offers a matching quick task.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// Represents a ComboBox items count verification descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComboBoxItemsCountVerificationDescriptor")]
    public class ComboBoxItemsCountVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Expected item count, read and written through ItemsCount.
        /// </summary>
        private int count;

        /// <summary>
        /// Leaves count at 0 and, unlike the other constructor, adds no entry to
        /// TargetsCustomControlTypes.
        /// </summary>
        public ComboBoxItemsCountVerificationDescriptor()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComboBoxItemsCountVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="combo">The ComboBox control associated with the verification.</param>
        /// <param name="count">ComboBox items count.</param>
        public ComboBoxItemsCountVerificationDescriptor(Element combo, int count)
            : base(combo)
        {
            this.count = count;
            // Maps this descriptor's control name to RadComboBoxHtmlControl, the type Verify
            // converts ControlElement to.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxHtmlControl));
        }

        /// <summary>
        /// The ComboBox items count.
        /// </summary>
        [Category("Behavior")]
        [Description("The ComboBox items count.")]
        [DataDriven]
        [DataMember(Name = "ItemsCount")]
        public int ItemsCount
        {
            get { return count; }
            set
            {
                count = value;
                // Raised after every assignment, even when the new value equals the old one.
                OnPropertyChanged("ItemsCount");
            }
        }

        #region Overrides

        protected override string Description
        {
            get { return string.Format("items count {0} '{1}'.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                this.ItemsCount); }
        }

        public override void Verify(Browser targetBrowser
            )
        {
            RadComboBoxHtmlControl radCombo = ControlElement.As<RadComboBoxHtmlControl>();
            int comboItemsCount = radCombo.Items.Count;
            // Fails in two cases: mode Is with differing counts, or any other mode with equal
            // counts. Example: expecting "is not 5" while the combo holds 5 items throws.
            if ((this.IsOrIsNot == SimpleBooleanLogic.Is &&
                this.ItemsCount != comboItemsCount) ||
                (this.IsOrIsNot != SimpleBooleanLogic.Is &&
                this.ItemsCount == comboItemsCount))
            {
                string title = "RadComboBox: items count verification failed";
                // The expected text reads "5" for Is, or "not 5" otherwise, and is reported next
                // to the actual count.
                string expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is ? this.ItemsCount.ToString() : "not " + this.ItemsCount;
                throw new VerificationException(targetBrowser, this, title, expectedValue, comboItemsCount.ToString());
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboBoxItemsCountQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();

            string title = "RadComboBox: items count verification failed";

            // The generated code compares Items.Count on a RadComboBoxHtmlControl with ItemsCount,
            // using the same failure title and the Is/is-not flag.
            ToCode(title, typeof(RadComboBoxHtmlControl), "Items.Count",
                    ItemsCount, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion
    }
}
