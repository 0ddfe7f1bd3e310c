using System;
using System.Windows;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.CodeDom;

using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Design.Translators.Xaml.Common;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using Controls = Telerik.WebAii.Controls;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    /// <summary>
    /// ItemSelect action for RadComboBox.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadComboBoxItemSelectAction")]
    public class ComboBoxItemSelectAction : RadControlActionDescriptor
    {
        private string text;

        #region [Constructors]

        /// <summary>
        /// Parameterless form for loading a saved step; text stays null until ItemText is set.
        /// </summary>
        public ComboBoxItemSelectAction()
        {
        }
        public ComboBoxItemSelectAction(FrameworkElement target, string itemText)
            : base("radcomboboxitem", typeof(Controls.Xaml.IRadComboBoxItem), (IFrameworkElement)target)
        {
            this.text = itemText;
        }

        #endregion

        #region [Properties]

        /// <summary>
        /// Gets or sets the item text value to be passed to the Select method of the RadComboBoxItem. 
        /// This is a reference value only: for Silverlight, its use is simply to generate an informational
        /// representation of the test step in the UI.
        /// </summary>
        [DataMember(Name = "ItemText")]
        [Category("Execution")]
        [Description("The item text value.")]
        [ReadOnly(true)]
        public string ItemText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        protected override string Description
        {
            get
            {
                return string.Format("select item '{0}' action.", this.ItemText);
            }
        }

        #endregion

        #region [Execute]

        /// <summary>
        /// Selection goes through the item's Select method; ItemText plays no part in execution.
        /// </summary>
        public override void Execute(IApplication appHost)
        {
            Controls.Xaml.IRadComboBoxItem comboBoxItemControl = this.ControlElement.CastAs<Controls.Xaml.IRadComboBoxItem>();
            comboBoxItemControl.Select();
        }
        #endregion

        #region [CodeGeneration]

        public override void ToCode()
        {
            // The generated code calls Select on the target element with no arguments.
            this.ToCodeTargetInvokeMethod("Select");
        }

        #endregion
    }
}
