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
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// The ComboBoxSelectedIndexVerificationDescriptor is used to specify whether the desired RadComboBox should include a specified selected index.<br/>
    /// The descriptor may also be used to specify that the desired combo box should NOT contain a specified selected index.<br/>
    /// The ComboBoxSelectedIndexVerificationDescriptor may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// //Add a verification descriptor that will check whether
    /// //the "FoodCombo" includes the 'fourth'(index 3) item.
    /// ComboBoxSelectedIndexVerificationDescriptor foodcombo =
    ///     new ComboBoxSelectedIndexVerificationDescriptor(
    ///         Manager.Current.ActiveBrowser.Find.ByName("FoodCombo"), 3);      ///      <br/><br/>
    /// </example>
    [Serializable]
    [DataContract(Name = "ComboBoxSelectedIndexVerificationDescriptor")]
    public class ComboBoxSelectedIndexVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// This is a zero-based position; the docs example uses 3 for the fourth item.
        /// </summary>
        private int selectedIndex;

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public ComboBoxSelectedIndexVerificationDescriptor() { }

        /// <summary>
        /// Initializing the descriptor object constructor. 
        /// </summary>
        /// <param name="combo">The native combo to validate.</param>
        /// <param name="index">The selected index to validate on.</param>
        public ComboBoxSelectedIndexVerificationDescriptor(Element combo, int index)
            : base(combo)
        {
            selectedIndex = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxHtmlControl));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected index.
        /// </summary>
        [DataDriven]
        [Description("Get or set the item index to validate.")]
        [Category("Behavior")]
        [DataMember(Name = "Index")]
        public int Index
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                OnPropertyChanged("Index");
            }
        }

        #endregion

        #region Core Members Overrides

        protected override string Description
        {
            get
            {
                // For example, with Index 3 this gives "selected index is 3" or "selected index is
                // not 3".
                return string.Format("selected index {0} {1}", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", selectedIndex);
            }
        }

        /// <summary>
        /// Called by test to perform actual verification.
        /// </summary>
        /// <param name="targetBrowser">The Browser being targeted.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadComboBoxHtmlControl combo = ControlElement.As<RadComboBoxHtmlControl>();

            int value = combo.SelectedIndex;

            //Pass or fail
            if (IsOrIsNot == SimpleBooleanLogic.Is ? value != Index : value == Index)
            {
                // For IsNot, the message reads "not 3", which states the forbidden index rather
                // than an expected one.
                string expected = IsOrIsNot == SimpleBooleanLogic.Is ? Index.ToString() : "not " + Index;
                throw new VerificationException(targetBrowser, this, string.Format("RadComboBox selected index verification failed"),
                    expected, value.ToString());
            }

        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboSelectedIndexQuickTask() };
        }

        public override void ToCode()
        {
            base.ToCode();

            string errorMsg = "RadComboBox selected index verification failed";
            // Index and the Is flag are both passed, so the generated code can assert either
            // equality or inequality.
            ToCode(errorMsg, typeof(RadComboBoxHtmlControl), "SelectedIndex", Index, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion
    }
}
