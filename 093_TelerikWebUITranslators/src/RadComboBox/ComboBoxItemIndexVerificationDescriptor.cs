/*
 * Describes a serializable check that a combo box item is, or is not, at a given index. The
 * constructor captures the item text and the expected index, which become the data-driven Text and
 * Index properties. Verify reads the live index from the item control and throws on a mismatch.
 * ToCode emits the same comparison with the same failure message. IsOrIsNot, from the base class,
 * switches the test between equal and not equal.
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

namespace Telerik.Web.UI.Translators.RadComboBox
{
    [Serializable()]
    [DataContract(Name = "ComboBoxItemIndexVerificationDescriptor")]
    public class ComboBoxItemIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        private string itemText;

        private int itemIndex;
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves text null and index 0, and registers no custom control type, unlike the
        /// element-taking constructor.
        /// </summary>
        public ComboBoxItemIndexVerificationDescriptor() { }

        public ComboBoxItemIndexVerificationDescriptor(Element combo, string itemText, int itemIndex)
            :
            base("RadComboBoxItem", combo)
        {
            this.itemText = itemText;
            this.itemIndex = itemIndex;

            // Maps ControlName to the item control type that Verify later wraps the element as.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItemHtmlControl));
        }

        #endregion

        #region Properties
        
        [DataMember(Name = "Text")]
        [Category("Behavior")]
        [Description("Get or set the combobox item text.")]
        [DataDriven]
        [ReadOnly(true)]
        public string Text
        {
            get
            {
                return this.itemText;
            }

            set
            {
                this.itemText = value;

                this.OnPropertyChanged("Text");
            }
        }

        [DataMember(Name = "Index")]
        [Category("Behavior")]
        [Description("Get or set the combobox item index.")]
        [DataDriven]
        [ReadOnly(true)]
        public int Index
        {
            get
            {
                return this.itemIndex;
            }

            set
            {
                this.itemIndex = value;

                this.OnPropertyChanged("Index");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: Text "Apple", Is and Index 2 give "item 'Apple' index is '2'".
                return string.Format("item '{0}' index {1} '{2}'", Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", Index);
            }
        }

        #endregion

        #region Methods
        public override void Verify(Browser targetBrowser)
        {
            RadComboBoxItemHtmlControl combo = this.ControlElement.As<RadComboBoxItemHtmlControl>();

            int actualIndex = combo.Index;

            // Is fails when the live index differs, and IsNot fails when it matches. Example: with
            // Index 3 and IsNot, a live index of 3 fails.
            bool failed = this.IsOrIsNot == SimpleBooleanLogic.Is ? (actualIndex != this.Index) : (actualIndex == this.Index);

            if (failed)
            {
                // The expected text in the failure is "3" for Is and "not 3" for IsNot. The actual
                // text is the live index.
                string extectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is ? Index.ToString() : "not " + Index;

                throw new VerificationException(
                    targetBrowser,
                    this,
                    string.Format("RadComboBox item index verification failed"),
                    extectedValue, actualIndex.ToString());
            }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboItemIndexQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();

            string errorMessage = "RadComboBox item index verification failed";

            // Passes the property name "Index" as a string, so it must keep matching the item
            // control property that Verify reads. It also passes the expected index and whether
            // the relation is Is.
            this.ToCode(errorMessage,
                        typeof(RadComboBoxItemHtmlControl),
                         "Index",
                        Index,
                        IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
