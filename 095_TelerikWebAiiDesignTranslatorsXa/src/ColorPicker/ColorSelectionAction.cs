using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    /// <summary>
    /// Selects an item of a color palette view.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadColorPickerColorSelectionAction")]
    public class ColorSelectionAction : RadControlActionDescriptor
    {
        /// <summary>
        /// Index of the item within the palette view; replay selects by this position.
        /// </summary>
        private int index;
        /// <summary>
        /// Recorded color kept only for display, so editing it does not change what is selected.
        /// </summary>
        private string color;

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public ColorSelectionAction() { }

        /// <summary>
        /// Constructor for the color selection action.
        /// </summary>
        /// <param name="target">The color palette view element.</param>
        /// <param name="index">The index of the item to select.</param>
        /// <param name="color">The color of the item to select.</param>
        public ColorSelectionAction(IFrameworkElement target, int index, string color)
            : base("radcolorpaletteview", typeof(IRadColorPaletteView), target)
        {
            this.index = index;
            this.color = color;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Set or get the item index value to select in the selected element.
        /// </summary>
        [DataMember(Name = "ItemIndex"),
        Category("Execution"),
        Description("The item index value."),
        DataDriven()]
        public int ItemIndex
        {
            // Only the index drives Execute and ToCode.
            get { return this.index; }
            set
            {
                // Data driven, so bound data can change the index and change which item is
                // selected.
                this.index = value;

                // Notifies the designer, unlike Color, whose setter raises nothing.
                OnPropertyChanged("ItemIndex");
            }
        }

        /// <summary>
        /// Set or get the color value to set in the selected element.
        /// </summary>
        [DataMember(Name = "Color"), 
        Category("Execution"),
        Description("The color value in RGB format."),
        ReadOnly(true)]
        public string Color
        {
            get { return this.color; }
            // Setting the color raises no notification and does not change what is selected.
            set { this.color = value; }
        }
        #endregion

        #region Descriptions
        /// <summary>
        /// Gets the description of this action used in debug/record.
        /// </summary>
        protected override string Description
        {
            get
            {
                // For example "select item '3' with color '#FFFF0000'."
                return string.Format("select item '{0}' with color '{1}'.", ItemIndex, Color);
            }
        }
        #endregion

        #region Overrides from RadControlActionDescriptor
        /// <summary>
        /// Executes the action on the specified <see cref="FrameworkElement"/>
        /// </summary>
        /// <param name="appHost"></param>
        public override void Execute(IApplication appHost)
        {
            // Selection is made by index on the palette view, not by color, so a palette that
            // changes order selects a different color.
            ControlElement.CastAs<IRadColorPaletteView>().SelectItem(this.ItemIndex);
        }

        /// <summary>
        /// Generates the action code.
        /// </summary>
        public override void ToCode()
        {
            // The exported code calls SelectItem with the same index, so it matches Execute.
            ToCodeTargetInvokeMethod("SelectItem", this.ItemIndex);
        }

        #endregion
    }
}
